using System;
namespace com.obrotro.wi.util{
	
	public sealed class Trace
	{
		/// <summary> Writes the message, headed by the source's class name, to the .NET trace.</summary>
		public static void  trace(System.Object source, System.String message)
		{
			System.Diagnostics.Trace.WriteLine(source.GetType().Name + ": " + message);
		}
	}
}
