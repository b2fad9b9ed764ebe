using System;
using System.IO;
namespace com.obrotro.wi.localization{
	
	using VersionNumber = com.obrotro.wi.util.VersionNumber;
	using TokenizedPath = com.obrotro.wi.util.path.TokenizedPath;
	using ResourceBundleFactory = com.obrotro.wing.util.ResourceBundleFactory;
	using LocalizableString = com.obrotro.wing.util.LocalizableString;
	using Locales = com.obrotro.wing.util.Locales;
	using Strings = com.obrotro.wing.util.Strings;
	using FileNames = com.obrotro.wing.util.FileNames;
	using MessageType = com.obrotro.wing.MessageType;
	
	/// <summary> Class for managing resources on the estate.  The two types of
	/// resource of most interest here are language packs and skin packs.
	/// <p>
	/// Resources are managed in a pluggable environment, where distinct
	/// resources are associated with a platform and a component.  The most
	/// common platform is all, where any platform will be happy with a
	/// resource for a particular component.
	/// <p>
	/// The locations of resources depend on underlying platform conventions;
	/// this class does not assume any particular naming scheme or data
	/// location.  Rather, the platform specific scheme is provided as a means
	/// to access these resources.
	/// <p>
	/// Path separators are represented internally as /; externally, the
	/// platform's conventions are used.  This conversion will happen
	/// automatically for certain methods.
	/// 
	/// </summary>
	public abstract class ResourceManager
	{
		/// <summary> For debugging tracing facilities.
		/// 
		/// </summary>
		/// <param name="message">message to be displayed
		/// </param>
		public abstract void  trace(System.String message);
		
		
		/// <summary> Provides the default locale for user messages.
		/// 
		/// </summary>
		/// <returns> Locale
		/// </returns>
		public virtual java.util.Locale getDefaultLocale()
		{
			return defaultLocale;
		}
		
		/// <summary> Sets the default locale for user messages.
		/// 
		/// </summary>
		/// <param name="locale">Locale to be used as default locale
		/// </param>
		public virtual void  setDefaultLocale(java.util.Locale locale)
		{
			if (locale == null)
			{
				throw new java.lang.IllegalArgumentException("Locale cannot be null");
			}
			defaultLocale = locale;
		}
		
		
		/// <summary> Retrieves a configuration parameter value as a TokenizedPath.
		/// 
		/// </summary>
		/// <param name="confKey">the configuration key to get the value from.
		/// </param>
		/// <param name="separatorChar">the separator char to use to convert the
		/// configuration value into an array
		/// </param>
		/// <returns> the value retrieved, or null.
		/// </returns>
		public virtual TokenizedPath getConfigurationValueAsTokenizedPath(System.String confKey, char separatorChar)
		{
			TokenizedPath value = null;
			System.String stringValue = envAdaptor.getConfigurationValue(confKey);
			if (stringValue != null)
			{
				value = new TokenizedPath(stringValue, separatorChar);
			}
			return value;
		}
		
		/// <summary> Gets a Reader corresponding to a file or stream identified by the given
		/// resource path and root.
		/// 
		/// </summary>
		/// <param name="root">root directory of the resource location.
		///                 Note only one value is supported in this version - ResourceFiles.
		/// </param>
		/// <param name="path">path to the resource, relative to the root.
		///              Path is represented in tokenized form, where separators are not
		///              relevant.
		/// </param>
		/// <returns> an InputStream object corresponding to the
		///         resource file/ jarEntry represented by root and path, if any such resource
		///         exist.
		/// </returns>
		/// <exception cref="java.io.IOException">if no such resource exist.
		/// </exception>
		public virtual java.io.InputStream getResourceStream(System.String root, TokenizedPath path)
		{
			// Adaptor paths are always rooted with '/', whatever the platform separator.
			System.String relativePath = ENVADAPTOR_SEPARATOR + path.toString(ENVADAPTOR_SEPARATOR);
			trace("Getting input stream for resource of root " + root + " and path " + relativePath);
			return envAdaptor.getResourceStream(root, relativePath);
		}
		
		/// <summary> Lists the names of the files and directories beneath the specified
		/// resource path (under the specified root), relative to that resource
		/// path.
		/// <p>
		/// Returns a <code>String[]</code> of the names (not absolute paths)
		/// of the files and directories, after the path supplied.
		/// <p>
		/// Returns empty array if no such path exists.
		/// 
		/// </summary>
		/// <param name="root">resource location root (e.g. ResourceFiles/...)
		/// </param>
		/// <param name="path">path to the resources, relative to the root.
		/// </param>
		/// <param name="filter">A filter for filtering the returned items from the resource we try to list.
		/// </param>
		/// <returns> the names of the resource files and directories
		/// </returns>
		public virtual System.String[] getContentsFromEnvAdaptor(System.String root, TokenizedPath path, ResourceContentsFilter filter)
		{
			System.String[] children = listResourcePathRelative(root, path);
			
			if (children == null)
			{
				// A missing path yields an empty array, never null, so callers can loop without
				// checks.
				return new System.String[]{};
			}
			
			// need to strip off trailing / . doesn't make sense to use in a file name
			System.Collections.ArrayList temp = new System.Collections.ArrayList();
			for (int i = 0; i < children.Length; i++)
			{
				// Filters see the raw child name, with any trailing '/' still present, so
				// directory detection works before trimming.
				if (filter.accept(children[i]))
				{
					// Trailing '/' marks a directory in adaptor listings and is removed before the
					// name is returned.
					temp.Add(Strings.trim(children[i], "/"));
				}
			}
			return (System.String[]) temp.ToArray(typeof(System.String));
		}
		
		/// <summary> Lists the names of the files and directories beneath the specified
		/// path, relative to that path.
		/// <p>
		/// Returns a <code>String[]</code> of the names (not absolute paths)
		/// of the files and directories, after the path supplied.
		/// <p>
		/// Returns empty array if no such path exists.
		/// 
		/// </summary>
		/// <param name="path">path to the resources to be listed
		/// 
		/// </param>
		/// <returns> the names of the resource files and directories
		/// </returns>
		public virtual System.String[] getContentsFromFilesystem(TokenizedPath path, ResourceContentsFilter filter)
		{
			java.io.File folder = new java.io.File(path.toString(System.IO.Path.DirectorySeparatorChar));
			
			System.String[] names = null;
			try
			{
				// File.list returns null when the folder is missing; that also becomes an empty
				// array below.
				names = folder.list(filter.getFilenameFilter());
			}
			catch (System.Exception)
			{
				// Unreadable folders are logged and treated as empty rather than failing the whole
				// scan.
				LocalizableString ls = new LocalizableString(bundleFactory, MSG_FOLDER_UNACCESSIBLE, path);
				envAdaptor.getDiagnosticLogger().log(MessageType.ERROR, ls);
				names = null;
			}
			
			return (names == null)?new System.String[]{}:names;
		}
		
		/// <summary> Lists the names of the files and directories beneath the specified resource path,
		/// under the resource root.
		/// 
		/// </summary>
		/// <param name="root">resource location root (e.g. ResourceFiles/...)
		/// </param>
		/// <param name="path">path to the resource.
		/// 
		/// </param>
		/// <returns> the names of the resource files and directories, relative to the supplied path.
		/// </returns>
		private System.String[] listResourcePathRelative(System.String root, TokenizedPath path)
		{
			System.String relativePath = ENVADAPTOR_SEPARATOR + path.toString(ENVADAPTOR_SEPARATOR);
			// The root path "/" gets no extra separator; any deeper path gets a trailing '/' so
			// children can be cut by prefix length.
			if (relativePath.Length > 1)
				relativePath = relativePath + ENVADAPTOR_SEPARATOR;
			System.String[] children = envAdaptor.listResourcePath(root, relativePath);
			
			// trim off the path for each of the entries in the list
			if (children != null)
			{
				// Each child is assumed to start with the full request path; for
				// "/ResourceFiles/LanguagePacks/" that strips 29 characters.
				int leaveAlone = relativePath.Length;
				for (int i = 0; i < children.Length; i++)
					children[i] = children[i].Substring(leaveAlone);
			}
			
			return children;
		}
		
		/// <summary> Constructor, initializes the member variables.</summary>
		public ResourceManager()
		{
			bundleFactory = null;
			envAdaptor = null;
		}
		static ResourceManager()
		{
			// Built once per process and shared by every manager instance.
			DIRECTORY_FILTER = new DirectoryContentsFilter();
			FILE_FILTER = new FileContentsFilter();
		}

		/// <summary> The message key to be displayed to describing the the path in exception
		/// messages, when the directory exists but is not accessible (e.g. no read
		/// permissions).
		/// </summary>
		public const System.String MSG_FOLDER_UNACCESSIBLE = "CannotAccessDirectory";
		
		/// <summary> Used to separate the various components of a path into a string to
		/// actually get a stream for a resource.
		/// </summary>
		public const char ENVADAPTOR_SEPARATOR = '/';
		
		/// <summary> The bundle factory to get resource bundles from.
		/// 
		/// </summary>
		public ResourceBundleFactory bundleFactory;
		
		/// <summary> The environment adapter being used to interface with the environment.
		/// 
		/// </summary>
		public com.obrotro.wing.StaticEnvironmentAdaptor envAdaptor;
		
		/// <summary> The default locale for user messages
		/// </summary>
		public static java.util.Locale defaultLocale = java.util.Locale.getDefault();
		
		/// <summary> A filter for directory contents from the envAdaptor.
		/// 
		/// </summary>
		
		public static readonly ResourceContentsFilter DIRECTORY_FILTER;
		
		/// <summary> A filter for file contents from the envAdaptor.
		/// 
		/// </summary>
		
		public static readonly ResourceContentsFilter FILE_FILTER;
		
		public class DirectoryContentsFilter:ResourceContentsFilter
		{
			public virtual bool accept(System.String path)
			{
				// Adaptor listings mark directories by a trailing '/'; null entries are rejected.
				return(path == null)?false:path.EndsWith("/");
			}
			
			public virtual java.io.FilenameFilter getFilenameFilter()
			{
				return FileNames.getDirOnlyFilter();
			}
		}
		
		public class FileContentsFilter:ResourceContentsFilter
		{
			public virtual bool accept(System.String path)
			{
				// The complement of the directory filter: anything without a trailing '/' counts
				// as a file.
				return(path == null)?false:!path.EndsWith("/");
			}
			
			public virtual java.io.FilenameFilter getFilenameFilter()
			{
				return FileNames.getFileOnlyFilter();
			}
		}
		
		/// <summary> The common filter interface to define accepted items.
		/// 
		/// </summary>
		public interface ResourceContentsFilter
		{
			
			/// <summary> Accepts a resource file found in an envAdaptor location.
			/// 
			/// </summary>
			/// <param name="path">the path produced by the listResourcePath method in the
			/// static environment adapter.
			/// </param>
			bool accept(System.String path);
			
			
			/// <summary> The filename filter to use on a filesystem location, or null to use the
			/// default filter.
			/// 
			/// </summary>
			/// <returns> a file filter or null to accept all
			/// </returns>
			java.io.FilenameFilter getFilenameFilter();
		}
	}
}
