using System;
using System.IO;
using Microsoft.Win32;

namespace IXVEVO.CUE.CPC.Utilities
{
	public class Utils
	{
		// The product's settings, under HKEY_CURRENT_USER.
		public const string HKCU_KEY = @"Software\IXVEVO\CUE";

		public static object GetHkcuValue( string name, object defaultValue )
		{
			using( RegistryKey key = Registry.CurrentUser.OpenSubKey( HKCU_KEY ) )
			{
				return key == null ? defaultValue : key.GetValue( name, defaultValue );
			}
		}

		public static string PathJoin( string a, string b )
		{
			return Path.Combine( a, b );
		}

		// The product's install folder; throws when the product key does not name one.
		public static string CueDir
		{
			get
			{
				string dir = GetHkcuValue( "InstallDir", null ) as string;
				if( string.IsNullOrEmpty( dir ) )
					throw new InvalidOperationException( "InstallDir is not set under HKCU\\" + HKCU_KEY );

				return dir;
			}
		}

		// Formats the message only when arguments are given, so a message holding braces passes
		// through as it is.
		public static string Trace( object source, string msg, params object[] args )
		{
			string text = ( args != null && args.Length > 0 ) ? string.Format( msg, args ) : msg;
			System.Diagnostics.Trace.WriteLine( source.GetType().Name + ": " + text );
			return text;
		}
	}
}
