/*
 * Loads localized strings from INI-style files found in a list of resource directories and looks
 * them up by id with format arguments. A single shared instance is created on first access. Its
 * constructor reads a silent-fail setting and the current culture, then adds the default
 * directories, and each directory addition reloads every matching file. Only the DEFAULT, language
 * and language_country sections are kept, and they are merged into one table so the more specific
 * sections override DEFAULT. The indexer normalizes the id, picks a .SINGULAR or .PLURAL variant
 * from integer arguments, expands backslash escapes and formats the result.
 */
using System;
using System.Collections;
using System.IO;
using System.Collections.Specialized;
using System.Text;
using IXVEVO.CUE.CPC.Utilities;

namespace IXVEVO.CUE.CPC.Localization
{
	public class GString
	{
		// Form static variables
		private static GString instance;
		/// <summary>
		/// When true, a missing id yields an empty string instead of the visible "Missing string
		/// id" message.
		/// </summary>
		private static bool silentFail = false;

		// Instance variables
		StringCollection resourceDirectories = new StringCollection();
		/// <summary>
		/// Masks are searched in this order across all directories, so files matched by later masks
		/// load later and replace equal keys.
		/// </summary>
		string[] fileMasks = new string[] { "*.gstr", "lg.ini", "strings.ini" };
		/// <summary>
		/// Merged key/value table shared by all loaded files; keys are upper case with spaces
		/// removed.
		/// </summary>
		IDictionary strings = new Hashtable();
		string lang,
			country,
			lang_country;
		/// <summary>
		/// Sections read from each file, in merge order; slots 1 and 2 are filled by
		/// GetCurrentLocaleInfo, which must run before any file is loaded.
		/// </summary>
		string[] sectionsOfInterest = new string[] { "DEFAULT", null, null };

		#region Construction/Instance management

		private GString( string directories )
		{
			try
			{
				Trace( "\n----------------------- GString() -----------------------\n" );

				try
				{
					// The setting is honored only when it equals 1; any read failure leaves the
					// default false.
					silentFail = ( int )Utils.GetHkcuValue(
						"GString.silentFail",
						0
						) == 1;
				}
				catch( Exception e )
				{
					Trace( "Failed to read silent fail value from reg: {0}", e );
				}

				Trace( "silentFail is {0}", silentFail );

				// load files from various directories
				string workingDir = Directory.GetCurrentDirectory();

				try
				{
					// Entries are joined with semicolons because AddResourceDirectories splits on
					// them; if the CUE directory can't be resolved, only the current directory is
					// used.
					workingDir += ";" + Utils.PathJoin( Utils.CueDir, "res" ) + ";" + Utils.CueDir.ToLower();
				}
				catch( Exception e )
				{
					Trace( "Failed to get CUE directory: {0}", e );
				}

				// get current locale info
				GetCurrentLocaleInfo();

				// The locale is read before this first load so that the sections list is complete.
				Trace( "Adding default dirs: {0}", workingDir );
				AddResourceDirectories( workingDir );
				Trace( "Finished adding default dirs." );

				if( directories != null )
					AddResourceDirectories( directories );
			}
			catch( Exception e )
			{
				Trace( "Got some zany exception loading GString: " + e.ToString() );
			}
		}

		/// <summary>
		/// Splits a semicolon list, lower-cases each entry and keeps only directories that exist
		/// and aren't listed yet. It then reloads all files from every listed directory, even when
		/// nothing was added or the argument is null.
		/// </summary>
		public void AddResourceDirectories( string directories )
		{
			if( directories != null )
			{
				foreach( string dir in directories.Split( ';' ) )
				{
					string d = dir.ToLower();

					try
					{
						if( Directory.Exists( d ) && !resourceDirectories.Contains( d ) )
						{
							Trace( "Adding {0}", d );
							resourceDirectories.Add( d );
						}
						else
							Trace( "Not adding {0}.", d );
					}
					catch( Exception e )
					{
						Trace( "Exception while adding {0}: {1}{2}", d, e.Message, e.StackTrace );
					}
				}
			}

			LoadStringsFromAllFiles();
		}

		// used to be a property, made method so it can be thrown from static context
		private void GetCurrentLocaleInfo()
		{
			// For example "en-US" becomes "EN_US", giving lang EN, country US and the sections
			// DEFAULT, EN, EN_US; a name without a region leaves country empty.
			string cultureName = System.Threading.Thread.CurrentThread.CurrentCulture.Name.ToUpper().Replace( '-', '_' );
			string[] parts = cultureName.Split( '_' );
			lang = parts[ 0 ];
			country = parts.Length > 1 ? parts[ 1 ] : "";

			lang_country = lang + "_" + country;
			sectionsOfInterest[ 1 ] = lang;
			sectionsOfInterest[ 2 ] = lang_country;
		}

		private string Trace( string msg, params Object[] things )
		{
		    return Utils.Trace( this, msg, things );
		}

		/// <summary>
		/// Returns the shared instance; on later calls the directories are added to it instead of
		/// being passed to a new constructor.
		/// </summary>
		public static GString GetInstance( string directories )
		{
			if( instance == null )
				instance = new GString( directories );
			else
				instance.AddResourceDirectories( directories );

			return instance;
		}

		public static GString Instance
		{
			get
			{
				if( instance == null )
					instance = new GString( null );

				return instance;
			}
		}

		#endregion Construction/Instance management

		#region Loading

		/// <summary>
		/// Parses one file into per-section tables, then merges DEFAULT, language and
		/// language_country into the shared table in that order, so EN_US overrides EN, which
		/// overrides DEFAULT. Returns false when the file is missing or reading it raises a
		/// security or IO error.
		/// </summary>
		private bool LoadFile( string filename )
		{
			bool succeeded = false;

			if( filename == null || !File.Exists( filename ) )
			{
				Trace( "{0} doesn't exist!", filename == null ? "<null>" : filename );
			}
			else
			{
				IDictionary sections = new Hashtable();

				// first, initialize all keys of interest to empty hashtable
				foreach( string section in sectionsOfInterest )
				{
					Trace( "section {0}", section );
					sections[ section ] = new Hashtable();
				}

				try
				{
					// open file -- necessary to get around lock issues when running inside Visual Studio
					TextReader r = new FileInfo( filename ).OpenText();

					// start reading file
					string sectionName = "";
					bool sectionOfInterestActive = false;
					string buffer = r.ReadLine();
					while( buffer != null )
					{
						buffer = buffer.Trim();

						// Lines of two characters or fewer after trimming are ignored, so "[A]"
						// and "a=b" are the shortest usable lines.
						if( buffer.Length > 2 )
						{
							// section headers begin with [ ( we're trimming space above)
							if( buffer[ 0 ] == '[' )
							{
								int index = buffer.IndexOf( ']' );
								// A header without ']' keeps the previous section name.
								if( index > -1 )
									sectionName = buffer.Substring( 1, index - 1 ).Trim().ToUpper();

								sectionOfInterestActive = false;

								// see if we are interested
								foreach( string section in sectionsOfInterest )
								{
									if( sectionName == section )
										sectionOfInterestActive = true;
								}
							}
							else
								// this is a regular line in the file
								if( sectionOfInterestActive && buffer[ 0 ] != ';' && buffer[ 0 ] != '#' )
							{
								// Only lines in a wanted section that don't start with ';' or '#'
								// are stored. The first '=' splits key from value, so the value
								// may itself contain '='.
								int index = buffer.IndexOf( '=' );
								if( index > -1 )
								{
									// key must be ALLCAPS and have no spaces
									string key = buffer.Substring( 0, index ).Trim().Replace( " ", "" ).ToUpper();

									// value is allowed to contain spaces
									string val = buffer.Substring( index + 1 ).Trim();

									// sectionName is always one of sectionsOfInterest here,
									// because a line is only read while such a section is active,
									// so the table exists.
									IDictionary c = ( IDictionary )sections[ sectionName ];
									c[ key ] = val;
								}
							}
						}

						buffer = r.ReadLine();
					}

					// merge sections
					foreach( string section in sectionsOfInterest )
					{
						// merge all into a single hashtable ("strings")
						IDictionary sectionDict = ( IDictionary )sections[ section ];
						foreach( DictionaryEntry e in sectionDict )
							strings[ e.Key ] = e.Value;
					}

					r.Close();

					succeeded = true;
				}
				catch( System.Security.SecurityException e )
				{
					Trace( "Got a {0} -- you are probably trying run from a network share.", e.GetType() );
				}
				catch( IOException e )
				{
					Trace( e.Message );
					succeeded = false;
				}
			}

			return succeeded;
		}

		/// <summary>
		/// Files are gathered mask by mask across all directories and loaded in that order; a key
		/// found in a later file replaces the earlier value.
		/// </summary>
		private void LoadStringsFromAllFiles()
		{
			// build up list of files
			StringCollection matchingFiles = new StringCollection();
			foreach( string mask in fileMasks )
				foreach( string dir in resourceDirectories )
				{
					string[] files = Directory.GetFiles( dir, mask );
					if( files != null && files.Length > 0 )
						matchingFiles.AddRange( files );
				}

			// load them all
			foreach( string file in matchingFiles )
				if( LoadFile( file ) )
					Trace( "Loaded " + file );
				else
					Trace( "Failed to load " + file );
		}

		#endregion Loading

		#region Indexer

		public static string SubstArray( string text, Object[] items )
		{
			return string.Format( text, items );
		}


		/// <summary>
		/// The id is normalized like file keys, so "Save File" finds SAVEFILE. If any Int16, int or
		/// long argument equals 1, the .SINGULAR variant is used; with other integers, .PLURAL is
		/// used, each only if that key exists. For example, ("FILES", 3) uses FILES.PLURAL.
		/// </summary>
		public string this[ string id, params Object[] items ]
		{
			get
			{
				// remove spaces an capitalize
				string idx = id.Replace( " ", "" ).ToUpper();

				// support <idx>.SINGULAR and  <idx>.PLURAL as special cases
				if( ContainsInteger( items ) )
					if( ContainsSingularInteger( items ) )
					{
						if( Contains( idx + ".SINGULAR" ) )
							idx += ".SINGULAR";
					}
					else
						if( Contains( idx + ".PLURAL" ) )
							idx += ".PLURAL";

				if( strings.Contains( idx ) )
					return SubstArray( TranslateEscapedChars( ( string )strings[ idx ] ), items );
				else
				{
					Trace( "Didn't find the string id \"{0}\" ({1}).", idx, id );

					if( silentFail )
						return "";
					else
						return String.Format( "Missing string id \"{0}\".", id );
				}
			}
		}

		/// <summary>
		/// Only the exact types Int16, int and Int64 count; null entries are skipped.
		/// </summary>
		private bool ContainsInteger( object[] items )
		{
			if( items != null )
			{
				foreach( object o in items )
				{
					if( o == null )
						continue;

					Type t = o.GetType();

					if( t == typeof( Int16 ) || t == typeof( int ) || t == typeof( Int64 ) )
						return true;
				}
			}

			return false;
		}

		private bool ContainsSingularInteger( object[] items )
		{
			if( items != null )
			{
				foreach( object o in items )
				{
					if( o == null )
						continue;

					Type t = o.GetType();

					if( t == typeof( Int16 ) )
					{
						Int16 num = ( Int16 )o;
						if( num == 1 )
							return true;
					}
					else
						if( t == typeof( int ) )
					{
						int num = ( int )o;
						if( num == 1 )
							return true;
					}
					else
						if( t == typeof( Int64 ) )
					{
						long num = ( long )o;
						if( num == 1 )
							return true;
					}
				}
			}

			return false;
		}

		#endregion Indexer

		public bool Contains( string id )
		{
			return strings.Contains( id.Replace( " ", "" ).ToUpper() );
		}

		#region Utility

		/// <summary>
		/// Replaces a backslash followed by one of \ a b f n r t v with the matching control
		/// character, so "A\nB" gets a real newline between A and B. A backslash before x or a
		/// digit throws ArgumentException; before any other character, or at the end, it is kept as
		/// is.
		/// </summary>
		public static string TranslateEscapedChars( string s )
		{
			StringBuilder b = new StringBuilder();

			for( int i = 0; i < s.Length; i++ )
			{
				if( s[ i ] == '\\' &&  // current char is a backslash 
					i < s.Length - 1 ) // and it's not the last one
				{
					string escapableChars = "\\abfnrtvx0123456789";
					int hex = escapableChars.IndexOf( 'x' );
					string replaceChars = "\\" +
						"\a" +   // Audible alert
						"\b" +   // Backspace
						"\f" +   // Formfeed
						"\n" +   // Newline
						"\r" +   // Carriage return
						"\t" +   // Horizontal tab
						"\v" ;   // Vertical tab

					int index = escapableChars.IndexOf( s[ i + 1 ] );

					if( index != -1 )
					{
						i++; // causes the i++ in the for, also, don't want the 'x'

						// replaceChars lines up with the first eight entries of escapableChars, so
						// any index past its length is x or a digit.
						if( index < replaceChars.Length )
							b.Append( replaceChars[ index ] );
						else
							if( index == hex )
							throw new ArgumentException( "Hex support is not supported -- if you think it is important enough to add, contact Alex Sample about it." );
						else // octal
							throw new ArgumentException( "Octal support is not supported -- if you think it is important enough to add, contact Alex Sample about it." );

						continue;
					}
				}

				// else
				b.Append( s[ i ] );
			}

			return b.ToString();
		}

		#endregion Utility
	}
}
