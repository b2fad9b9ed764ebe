using System;
namespace com.obrotro.wi.util{
	
	public sealed class IOUtilities
	{
		/// <summary> Closes the stream, if any, ignoring a failure to close.</summary>
		public static void  close(java.io.InputStream stream)
		{
			if (stream == null)
			{
				return;
			}
			try
			{
				stream.close();
			}
			catch (System.Exception)
			{
			}
		}
	}
}
