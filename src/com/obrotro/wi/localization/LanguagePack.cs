using System;
namespace com.obrotro.wi.localization{
	using Locales = com.obrotro.wing.util.Locales;
	using Objects = com.obrotro.wing.util.Objects;
	
	using ResourceLocation = com.obrotro.wi.types.ResourceLocation;
	/// <summary>
	/// Orders packs by friendly name, then locale string, then location, so sorted lists read
	/// alphabetically by the name shown to users.
	/// </summary>
	public sealed class LanguagePack:java.lang.Comparable
	{
		private java.util.Locale locale = null;
		private System.String friendlyName = null;
		private ResourceLocation location = null;
		
		/// <param name="locale">the row locale accepted
		/// </param>
		/// <param name="friendlyName">the friendly lang pack name,  the one you want to see in WI
		/// </param>
		/// <param name="location">the location of the lang pack, either PUBLIC or PRIVATE
		/// </param>
		public LanguagePack(java.util.Locale locale, System.String friendlyName, ResourceLocation location)
		{
			// All three fields stay non-null for the object's lifetime; the setters repeat this
			// rule, so compareTo and ToString can dereference them freely.
			if (locale == null || friendlyName == null || location == null)
			{
				throw new java.lang.IllegalArgumentException("Arguments cannot be null");
			}
			
			this.locale = locale;
			this.friendlyName = friendlyName;
			this.location = location;
		}
		
		/// <summary> Gets the locale.
		/// 
		/// </summary>
		/// <returns> the locale
		/// </returns>
		public java.util.Locale getLocale()
		{
			return locale;
		}
		
		/// <summary> Gets the friendly name.
		/// 
		/// </summary>
		/// <returns> the friendly name
		/// </returns>
		public System.String getFriendlyName()
		{
			return friendlyName;
		}
		
		/// <summary> Sets the friendly name.
		/// 
		/// </summary>
		/// <param name="friendlyName">the friendly name.
		/// </param>
		public void  setFriendlyName(System.String friendlyName)
		{
			if (friendlyName == null)
			{
				throw new java.lang.IllegalArgumentException("Friendly name must not be null");
			}
			this.friendlyName = friendlyName;
		}
		
		/// <summary> Gets the location.
		/// 
		/// </summary>
		/// <returns> the location
		/// </returns>
		public ResourceLocation getLocation()
		{
			return location;
		}
		
		/// <summary> Sets the location.
		/// 
		/// </summary>
		/// <param name="location">the location.
		/// </param>
		public void  setLocation(ResourceLocation location)
		{
			if (location == null)
			{
				throw new java.lang.IllegalArgumentException("Location must not be null");
			}
			this.location = location;
		}
		
		// public standard methods implementations
		public  override bool Equals(System.Object o)
		{
			if (o == null || !(o is LanguagePack))
			{
				return false;
			}
			LanguagePack lp = (LanguagePack) o;
			return Objects.equals(locale, lp.locale) && Objects.equals(friendlyName, lp.friendlyName) && Objects.equals(location, lp.location);
		}
		public override int GetHashCode()
		{
			// The null guards below never fire, since the constructor and setters reject null;
			// only locale is hashed without a guard.
			int hash1 = this.locale.GetHashCode();
			int hash2 = this.friendlyName != null?this.friendlyName.GetHashCode():0;
			int hash3 = this.location == null?0:this.location.GetHashCode();
			return hash1 ^ hash2 ^ hash3;
		}
		
		/// <summary>
		/// Throws a cast exception when given anything other than a LanguagePack, as Comparable
		/// allows.
		/// </summary>
		public int compareTo(System.Object o)
		{
			if (this == o)
			{
				return 0;
			}
			LanguagePack lp = (LanguagePack) o;
			
			// compare in that order
			int i_compared = System.String.CompareOrdinal(this.friendlyName, lp.friendlyName);
			// Two packs sharing a friendly name fall back to the locale string, which keeps their
			// order stable.
			if (i_compared != 0)
			{
				return i_compared;
			}
			
			i_compared = System.String.CompareOrdinal(Locales.toString(this.locale), Locales.toString(lp.locale));
			if (i_compared != 0)
			{
				return i_compared;
			}
			
			// Location is compared by its string form, so that ordering follows
			// ResourceLocation.ToString rather than declaration order.
			return System.String.CompareOrdinal(this.location.ToString(), lp.location.ToString());
		}
		
		public override System.String ToString()
		{
			System.String str = "Locale: " + Locales.toString(locale) + "\n";
			str += "Friendly Name: " + friendlyName + "\n";
			str += "Location: " + location.ToString() + "\n";
			return str;
		}
	}
}
