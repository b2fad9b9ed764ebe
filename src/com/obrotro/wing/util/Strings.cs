using System;
namespace com.obrotro.wing.util{
	
	public sealed class Strings
	{
		/// <summary> Removes the given characters from both ends of s.</summary>
		public static System.String trim(System.String s, System.String chars)
		{
			return s == null?null:s.Trim(chars.ToCharArray());
		}
		
		/// <summary> Whether part occurs in s; false when either is null.</summary>
		public static bool contains(System.String s, System.String part)
		{
			return s != null && part != null && s.IndexOf(part, StringComparison.Ordinal) >= 0;
		}
		
		public static bool isEmpty(System.String s)
		{
			return s == null || s.Length == 0;
		}
	}
}
