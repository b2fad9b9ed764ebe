using System;
namespace com.obrotro.wi.util{
	
	/// <summary> A dotted version number such as 3.3.1.0.</summary>
	public class VersionNumber
	{
		private int[] components;
		
		/// <exception cref="java.lang.IllegalArgumentException">if a component is not a number.
		/// </exception>
		public VersionNumber(System.String text):this(text, text.Split('.').Length)
		{
		}
		
		/// <summary> Keeps count components: missing ones are 0, extra ones are dropped.</summary>
		public VersionNumber(System.String text, int count)
		{
			System.String[] parts = text.Trim().Split('.');
			components = new int[count];
			for (int i = 0; i < count && i < parts.Length; i++)
			{
				if (!System.Int32.TryParse(parts[i], System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out components[i]))
				{
					throw new java.lang.IllegalArgumentException("Invalid version number: " + text);
				}
			}
		}
		
		public virtual int getComponent(int i)
		{
			return components[i];
		}
		
		public override System.String ToString()
		{
			return System.String.Join(".", components);
		}
	}
}
