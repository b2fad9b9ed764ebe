using System;
namespace com.obrotro.wing.util{
	
	/// <summary> Converts locales to and from their string form: "en", "en_US", "en_US_WIN".</summary>
	public sealed class Locales
	{
		public static System.String toString(java.util.Locale locale)
		{
			return locale.ToString();
		}
		
		/// <returns> the locale, or null when the string is no locale: the language must be two or
		/// three letters and the country, when present, two letters or three digits.
		/// </returns>
		public static java.util.Locale fromString(System.String s)
		{
			if (s == null)
			{
				return null;
			}
			System.String[] parts = s.Split(new char[]{'_'}, 3);
			System.String country = parts.Length > 1?parts[1]:"";
			System.String variant = parts.Length > 2?parts[2]:"";
			if (!System.Text.RegularExpressions.Regex.IsMatch(parts[0], "^[A-Za-z]{2,3}$") || !System.Text.RegularExpressions.Regex.IsMatch(country, "^([A-Za-z]{2}|[0-9]{3})?$") || (parts.Length > 2 && variant.Length == 0))
			{
				return null;
			}
			return new java.util.Locale(parts[0], country, variant);
		}
	}
}
