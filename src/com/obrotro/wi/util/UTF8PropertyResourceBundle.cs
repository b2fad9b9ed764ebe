using System;
namespace com.obrotro.wi.util{
	
	/// <summary> A properties file read as UTF-8: "key=value" lines, split at the first '=';
	/// blank lines and lines starting with '#' or '!' are ignored. Keys are matched as written.
	/// </summary>
	public class UTF8PropertyResourceBundle
	{
		private System.Collections.Generic.Dictionary<System.String, System.String> values = new System.Collections.Generic.Dictionary<System.String, System.String>();
		
		/// <param name="stream">the properties; it is read to its end.
		/// </param>
		/// <param name="close">whether to close the stream once it is read.
		/// </param>
		public UTF8PropertyResourceBundle(java.io.InputStream stream, bool close)
		{
			System.IO.MemoryStream data = new System.IO.MemoryStream();
			sbyte[] buffer = new sbyte[4096];
			int count;
			while ((count = stream.read(buffer)) != -1)
			{
				byte[] bytes = new byte[count];
				System.Buffer.BlockCopy(buffer, 0, bytes, 0, count);
				data.Write(bytes, 0, count);
			}
			if (close)
			{
				stream.close();
			}
			System.String text = new System.Text.UTF8Encoding(false).GetString(data.ToArray()).TrimStart('\uFEFF');
			foreach (System.String raw in text.Split('\n'))
			{
				System.String line = raw.Trim();
				int index = line.IndexOf('=');
				if (line.Length == 0 || line[0] == '#' || line[0] == '!' || index < 1)
				{
					continue;
				}
				values[line.Substring(0, index).Trim()] = line.Substring(index + 1).Trim();
			}
		}
		
		/// <returns> the value, or null when the key is absent.
		/// </returns>
		public virtual System.String getString(System.String key)
		{
			System.String value;
			return values.TryGetValue(key, out value)?value:null;
		}
	}
}
