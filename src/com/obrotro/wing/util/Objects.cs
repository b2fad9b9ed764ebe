using System;
namespace com.obrotro.wing.util{
	
	public sealed class Objects
	{
		/// <summary> Null-safe equality: two nulls are equal.</summary>
		public static bool equals(System.Object a, System.Object b)
		{
			return a == null?b == null:a.Equals(b);
		}
	}
}
