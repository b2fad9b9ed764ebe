using System;
using System.Collections;
namespace com.obrotro.wi.localization{
	
	using VersionNumber = com.obrotro.wi.util.VersionNumber;
	using UTF8PropertyResourceBundle = com.obrotro.wi.util.UTF8PropertyResourceBundle;
	using TokenizedPath = com.obrotro.wi.util.path.TokenizedPath;
	using ResourceLocation = com.obrotro.wi.types.ResourceLocation;
	using LocalizableString = com.obrotro.wing.util.LocalizableString;
	using Locales = com.obrotro.wing.util.Locales;
	using Strings = com.obrotro.wing.util.Strings;
	using ResourceBundleFactory = com.obrotro.wing.util.ResourceBundleFactory;
	using FileNames = com.obrotro.wing.util.FileNames;
	using MessageType = com.obrotro.wing.MessageType;
	
	/// <summary> Represents a set of <code>LanguagePack</code> objects.
	/// 
	/// </summary>
	public class LanguageRegistry:ResourceManager
	{
		/// <summary>
		/// Product version; only its first two components are checked against each pack's marker.
		/// </summary>
		private VersionNumber version = null;
		// locale, LanguagePack
		public java.util.HashMap langPacks;
		
		/// <summary>
		/// Stays null when the configuration key has no value; the PUBLIC location then lists no
		/// files and cannot open a stream.
		/// </summary>
		public TokenizedPath langBackupLocation;
		
		public static System.String MARKER_EXTENSION = ".lang";
		
		private static System.String KEY_FRIENDLY_NAME = "friendlyName";
		private static System.String KEY_VERSION = "version";
		
		public static TokenizedPath RESOURCE_FILES_SUB_PATH = new TokenizedPath("ResourceFiles/LanguagePacks");
		
		public static System.String MSG_INVALID_MARKER = "InvalidMarker";
		private static System.String MSG_MISSING_VERSION = "MissingVersion";
		private static System.String MSG_INVALID_VERSION = "InvalidVersion";
		
		/// <summary>
		/// Fixed once at class load, so changing the trace level later does not switch this tracing
		/// on or off.
		/// </summary>
		public static bool LANGUAGE_PACKS_TRACING_ENABLED = com.obrotro.wi.types.Types.TRACE_HIGH >= 1;
		
		/// <summary> For debugging tracing facilities.
		/// 
		/// </summary>
		/// <param name="message">message to be displayed
		/// </param>
		public override void  trace(System.String message)
		{
			if (LANGUAGE_PACKS_TRACING_ENABLED)
			{
				com.obrotro.wi.util.Trace.trace(this, message);
			}
		}
		
		/// <summary> Gets the language pack for the given locale.
		/// 
		/// </summary>
		/// <param name="locale">the language pack's locale.
		/// </param>
		/// <returns> the  language pack object identified by locale object code.
		/// </returns>
		public virtual LanguagePack getLanguagePack(java.util.Locale locale)
		{
			return (LanguagePack) langPacks.get(locale);
		}
		
		/// <summary> Determines wether a language is available under the given locale.
		/// 
		/// </summary>
		/// <param name="locale">target locale for seeking
		/// </param>
		/// <returns> true if available false else
		/// 
		/// </returns>
		public virtual bool isLanguageAvailable(java.util.Locale locale)
		{
			return langPacks.containsKey(locale);
		}
		
		/// <summary> Returns a <code>LanguagePack</code> array filled thanks to the memberVector.
		/// 
		/// </summary>
		/// <returns> a <code>LanguagePack</code> object array containing all the available languages.
		/// </returns>
		public virtual LanguagePack[] getLanguagePacks()
		{
			java.util.ArrayList temp = new java.util.ArrayList(langPacks.values());
			// Sorts using LanguagePack.compareTo, meaning friendly name first; the map itself has
			// no order.
			java.util.Collections.sort(temp);
			return (LanguagePack[]) temp.toArray(new LanguagePack[0]);
		}
		
		/// <summary> Finds the language pack markers of the bundled resources, then of the backup
		/// location, and registers a pack for each. The first pack found for a locale is kept. A
		/// marker that cannot be read or is rejected is logged to the diagnostic logger and skipped.
		/// </summary>
		public virtual void  discoverLanguagePacks()
		{
			ResourceLocation[] locations = new ResourceLocation[]{ResourceLocation.PRIVATE, ResourceLocation.CENTRAL};
			foreach (ResourceLocation location in locations)
			{
				foreach (System.String fileName in getFilesFromResourcePath(location, RESOURCE_FILES_SUB_PATH))
				{
					if (!fileName.EndsWith(MARKER_EXTENSION))
					{
						continue;
					}
					trace("Reading language pack marker " + fileName + " from location " + location);
					java.io.InputStream stream = null;
					LocalizableString error = null;
					try
					{
						stream = getStreamFromResourcePath(location, "ResourceFiles", fileName);
						LanguagePack pack = buildLanguagePack(fileName, stream, location);
						if (!langPacks.containsKey(pack.getLocale()))
						{
							langPacks.put(pack.getLocale(), pack);
						}
					}
					catch (LanguagePackException e)
					{
						error = new LocalizableString(bundleFactory, e.getMessageKey(), e.getArgs());
					}
					catch (System.Exception)
					{
						error = new LocalizableString(bundleFactory, MSG_INVALID_MARKER, fileName);
					}
					finally
					{
						com.obrotro.wi.util.IOUtilities.close(stream);
					}
					if (error != null)
					{
						envAdaptor.getDiagnosticLogger().log(MessageType.ERROR, error);
					}
				}
			}
		}
		
		/// <summary> Builds a <code>LanguagePack</code> object from a file's name and content.
		/// 
		/// </summary>
		/// <param name="fileName">the file's name
		/// </param>
		/// <param name="stream">the file's content
		/// </param>
		/// <param name="location">the location of the lang pack, either PUBLIC or PRIVATE.
		/// 
		/// </param>
		/// <exception cref="LanguagePackException">the file is corrupted or the version doesn't match.
		/// </exception>
		private LanguagePack buildLanguagePack(System.String fileName, java.io.InputStream stream, ResourceLocation location)
		{
			if (location == null)
			{
				throw new java.lang.IllegalArgumentException("Cannot have null location");
			}
			
			// Assumes the name ends with MARKER_EXTENSION; for example "fr.lang" gives "fr". A
			// shorter name makes Substring throw.
			System.String localeStr = fileName.Substring(0, fileName.Length - MARKER_EXTENSION.Length);
			java.util.Locale locale = Locales.fromString(localeStr);
			if (locale == null)
			{
				throw new java.lang.IllegalArgumentException("Could not create valid locale from file name");
			}
			
			UTF8PropertyResourceBundle props = new UTF8PropertyResourceBundle(stream, true);
			// Keys are looked up in upper case, so the marker must hold FRIENDLYNAME and VERSION.
			System.String friendlyName = props.getString(KEY_FRIENDLY_NAME.ToUpper());
			if (friendlyName == null)
			{
				throw new LanguagePackException(MSG_INVALID_MARKER, new System.Object[]{fileName});
			}
			
			System.String version = props.getString(KEY_VERSION.ToUpper());
			if (version == null)
			{
				throw new LanguagePackException(MSG_MISSING_VERSION, new System.Object[]{fileName});
			}
			
			// Only major and minor are compared: a pack marked 3.3 loads under product 3.3.x but
			// is rejected under 3.4 or 4.3.
			VersionNumber num = new VersionNumber(version, 2);
			if (this.version.getComponent(0) != num.getComponent(0) || this.version.getComponent(1) != num.getComponent(1))
			{
				throw new LanguagePackException(MSG_INVALID_VERSION, new System.Object[]{fileName, num.ToString()});
			}
			
			return new LanguagePack(locale, friendlyName, location);
		}
		
		/// <summary> Lists the names of the files beneath the specified
		/// resource path, with respect to the specified resource location
		/// (the resource files or the backup dir).
		/// <p>
		/// Returns empty array if no such path exists.
		/// 
		/// </summary>
		/// <returns> the names of the language pack files
		/// </returns>
		private System.String[] getFilesFromResourcePath(ResourceLocation location, TokenizedPath path)
		{
			if (location == ResourceLocation.PRIVATE)
			{
				// Lists the bundled ResourceFiles tree through the environment adaptor; the path
				// argument is used only here.
				return getContentsFromEnvAdaptor("ResourceFiles", path, FILE_FILTER);
			}
			else
			{
				if (langBackupLocation != null)
				{
					// The backup folder is read straight from disk, ignoring the path argument.
					return getContentsFromFilesystem(langBackupLocation, FILE_FILTER);
				}
				else
					return new System.String[]{};
			}
		}
		
		/// <summary> Gets an InputStream to a resource file using this registry's configured location.
		/// 
		/// </summary>
		/// <returns> an input stream to the resource file
		/// </returns>
		private java.io.InputStream getStreamFromResourcePath(ResourceLocation location, System.String root, System.String fileName)
		{
			if (location == ResourceLocation.PRIVATE)
			{
				// Bundled packs are read from ResourceFiles/LanguagePacks/<fileName> under the
				// given root.
				return getResourceStream(root, new TokenizedPath(RESOURCE_FILES_SUB_PATH, fileName));
			}
			else
			{
				if (langBackupLocation != null)
				{
					return new java.io.FileInputStream(new TokenizedPath(langBackupLocation, fileName).toString(System.IO.Path.DirectorySeparatorChar));
				}
				else
					throw new java.io.IOException();
			}
		}
		
		/// <summary> Language pack specific exceptions.
		/// 
		/// </summary>
		public class LanguagePackException:WIException
		{
			public LanguagePackException(System.String messageKey):base(messageKey)
			{
			}
			
			public LanguagePackException(System.String messageKey, System.Object[] args):base(messageKey, args)
			{
			}
		}
		
		/// <summary> Constructor,  initializes the member variables.
		/// 
		/// </summary>
		/// <param name="envAdaptor">the static environment adapter to obtain configuration
		/// values from.
		/// </param>
		/// <param name="backupLocationKey">the configuration key for a directory used as a backup
		/// location for all language pack files in PRIVATE locations -
		/// i.e. private lang files.
		/// </param>
		/// <param name="version">the version number.
		/// </param>
		public LanguageRegistry(com.obrotro.wing.StaticEnvironmentAdaptor envAdaptor, System.String backupLocationKey, VersionNumber version):base()
		{
			// Assigned before argument checks so the map exists even on an object whose
			// constructor throws.
			langPacks = new java.util.HashMap();
			if (envAdaptor == null)
			{
				throw new java.lang.IllegalArgumentException("Cannot have null adaptor");
			}
			if (version == null)
			{
				throw new java.lang.IllegalArgumentException("Cannot have null version number");
			}
			this.envAdaptor = envAdaptor;
			this.version = version;
			
			// Needs envAdaptor, so it must run after the field is set above.
			langBackupLocation = getConfigurationValueAsTokenizedPath(backupLocationKey, System.IO.Path.DirectorySeparatorChar);
		}
	}
}
