// The host's stand-in: plays the hosting web application's StaticEnvironmentAdaptor over one folder.
using System;
using System.Collections.Generic;
using System.IO;
using com.obrotro.wing;
using com.obrotro.wing.util;
using com.obrotro.wi.util;

namespace Example
{
	// Every resource root is served from the folder: a resource path "/a/b" is FOLDER/a/b.
	// Configuration values come from FOLDER/host.properties; diagnostics go to stderr.
	public class FolderEnvironmentAdaptor : StaticEnvironmentAdaptor, DiagnosticLogger
	{
		public const string CONFIGURATION_FILE = "host.properties";

		private readonly string folder;
		/// <summary>
		/// Null when host.properties is absent, in which case getConfigurationValue answers null
		/// for every key.
		/// </summary>
		private readonly UTF8PropertyResourceBundle configuration;

		// Every message logged, as printed.
		public readonly List<string> Logged = new List<string>();

		public FolderEnvironmentAdaptor(string folder)
		{
			this.folder = folder;
			string file = Path.Combine(folder, CONFIGURATION_FILE);
			// The file is read once, here, and the bundle closes its stream; later edits to the
			// file are not seen.
			if (File.Exists(file))
				configuration = new UTF8PropertyResourceBundle(new java.io.FileInputStream(file), true);
		}

		public string getConfigurationValue(string key)
		{
			return configuration == null ? null : configuration.getString(key);
		}

		public java.io.InputStream getResourceStream(string root, string relativePath)
		{
			// The root is ignored, so every root maps into the same folder; FileInputStream throws
			// on a missing file, as the interface expects.
			return new java.io.FileInputStream(Resolve(relativePath));
		}

		public string[] listResourcePath(string root, string relativePath)
		{
			string dir = Resolve(relativePath);
			if (!Directory.Exists(dir))
				return null;
			// Both "/a" and "/a/" give children such as "/a/x", with a single slash.
			string prefix = relativePath.EndsWith("/") ? relativePath : relativePath + "/";
			List<string> children = new List<string>();
			foreach (string sub in Directory.GetDirectories(dir))
				children.Add(prefix + Path.GetFileName(sub) + "/");
			foreach (string file in Directory.GetFiles(dir))
				children.Add(prefix + Path.GetFileName(file));
			// The ordinal sort mixes directories and files by name: "/a/b.txt" comes before
			// "/a/b/" because '.' sorts below '/'.
			children.Sort(StringComparer.Ordinal);
			return children.ToArray();
		}

		public DiagnosticLogger getDiagnosticLogger()
		{
			return this;
		}

		public void log(MessageType type, LocalizableString message)
		{
			// Logged keeps "TYPE message", while stderr gets "[TYPE] message".
			Logged.Add(type + " " + message);
			Console.Error.WriteLine("[" + type + "] " + message);
		}

		public ResourceBundleFactory getResourceBundleFactory(string name)
		{
			return null;
		}

		private string Resolve(string relativePath)
		{
			// The leading '/' is trimmed because Path.Combine returns a rooted second argument
			// alone, which would drop the folder.
			return Path.Combine(folder, relativePath.TrimStart('/'));
		}
	}
}
