// Plays the hosting application: one pass through each job of the library over a sample folder.
using System;
using System.IO;
using System.IO.Compression;
using com.obrotro.wi.config;
using com.obrotro.wi.config.client;
using com.obrotro.wi.localization;
using com.obrotro.wi.types;
using com.obrotro.wi.util;
using com.obrotro.wing.util;
using IXVEVO.CUE.CPC.Localization;

namespace Example
{
	public static class Program
	{
		/// <summary>
		/// Passed to the language manager as the running product's version.
		/// </summary>
		public const string PRODUCT_VERSION = "3.3.0";
		/// <summary>
		/// Configuration key handed to the registry for the backup folder; the adaptor answers
		/// configuration keys from FOLDER/host.properties.
		/// </summary>
		public const string KEY_LANGUAGE_BACKUP = "LanguagePackBackupDirectory";

		// The client packages the host deploys: one for each platform ClientManager knows.
		public static ClientDeploymentConfiguration CreateClientConfiguration()
		{
			// Each entry gives a file name and folder, marks the package as not MUI, and sets no
			// URL or version, so neither is overridden.
			java.util.HashMap configs = new java.util.HashMap();
			configs.put(ClientPlatform.WINDOWS, new ClientPackageConfig("setup.msi", "windows", false, null, null));
			configs.put(ClientPlatform.MAC, new ClientPackageConfig("client.dmg", "mac", false, null, null));
			configs.put(ClientPlatform.LINUX, new ClientPackageConfig("client.zip", "linux", false, null, null));
			return new ClientDeploymentConfiguration(configs);
		}

		public static int Main(string[] args)
		{
			// Needs FOLDER and at least one locale; exit code 2 marks wrong usage.
			if (args.Length < 2)
			{
				Console.Error.WriteLine("usage: Example.exe FOLDER LOCALE...");
				return 2;
			}
			// Configured folders are relative to FOLDER, so the host runs in it.
			Directory.SetCurrentDirectory(args[0]);
			// Locales.fromString returns null for a malformed argument, so "english" leaves a null
			// slot; the first slot is also the one used for client packages.
			java.util.Locale[] locales = new java.util.Locale[args.Length - 1];
			for (int i = 1; i < args.Length; i++)
				locales[i - 1] = Locales.fromString(args[i]);
			// Points at "." because the current directory is now FOLDER.
			FolderEnvironmentAdaptor adaptor = new FolderEnvironmentAdaptor(".");

			Console.WriteLine("== Language packs");
			LanguageManager languages = new LanguageManagerImpl(adaptor, KEY_LANGUAGE_BACKUP, new VersionNumber(PRODUCT_VERSION));
			// Discovery runs before any list or match query.
			languages.discoverLanguages();
			foreach (LanguagePack pack in languages.getLanguagePacks())
				Console.WriteLine("{0} ({1}, {2})", pack.getFriendlyName(), Locales.toString(pack.getLocale()), pack.getLocation());
			// Locales are tried in argument order, each widened before the next is tried: with
			// only a "de" pack, "fr_CA de" gives de. The Join call rejoins just the locale
			// arguments.
			Console.WriteLine("best match for {0}: {1}", string.Join(" ", args, 1, args.Length - 1), languages.getBestMatch(locales));

			Console.WriteLine("== Client packages for " + locales[0]);
			ClientManager clients = new ClientManager(adaptor, CreateClientConfiguration());
			foreach (ClientPlatform platform in new ClientPlatform[] { ClientPlatform.WINDOWS, ClientPlatform.MAC, ClientPlatform.LINUX })
			{
				ClientPackage package = clients.getClientPackage(platform, locales[0]);
				// getUrl and getVersion may be null, and are printed as "(none)".
				Console.WriteLine("{0}: url {1}, version {2}, on server {3}", platform, package.getUrl() ?? "(none)", package.getVersion() == null ? "(none)" : package.getVersion().ToString(), package.isOnServer());
			}

			Console.WriteLine("== GString");
			GString strings = GString.GetInstance(".");
			Console.WriteLine(strings["WELCOME", "Ada"]);
			Console.WriteLine(strings["FILES", 1]);
			Console.WriteLine(strings["FILES", 3]);
			Console.WriteLine(strings["NO SUCH ID"]);

			Console.WriteLine("== Localization.Properties.Resources");
			Console.WriteLine(Localization.Properties.Resources.Title);
			Console.WriteLine(Localization.Properties.Resources.MainMenuTitle);
			Console.WriteLine(Localization.Properties.Resources.ButtonNext);

			Console.WriteLine("== Version scanners");
			string msi = "ResourceFiles/MPSClients/en/windows/setup.msi";
			// extractVersion closes this stream when it is done.
			Console.WriteLine("{0}: {1}", msi, new BinaryDataScanner().extractVersion(new java.io.FileInputStream(msi), "ClientVersion="));
			// A unique temporary name: the GUID in "N" form has no hyphens.
			string zip = Path.Combine(Path.GetTempPath(), "example-" + Guid.NewGuid().ToString("N") + ".zip");
			// Disposing the archive writes it out before it is read back below.
			using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
			{
				// The .dmg goes in first, under another name; extractZipVersion returns the first
				// entry's version it finds, so the .msi's version shows only when the .dmg holds
				// none after the prefix.
				archive.CreateEntryFromFile("clients_common/en/mac/client.dmg", "readme.txt");
				archive.CreateEntryFromFile(msi, "bin/setup.msi");
			}
			// The scanner's finally closes the zip stream and the file under it, so the file can
			// then be deleted.
			Console.WriteLine("client.zip holding the .dmg, then the .msi: {0}", new BinaryDataScanner().extractZipVersion(new java.io.FileInputStream(zip), "ClientVersion="));
			File.Delete(zip);
			string exe = typeof(Program).Assembly.Location;
			java.io.FileInputStream stream = new java.io.FileInputStream(exe);
			Console.WriteLine("{0} product version: {1}", Path.GetFileName(exe), new FileVersionInfoScanner().parseProductVersion(stream));
			stream.close();
			return 0;
		}
	}
}
