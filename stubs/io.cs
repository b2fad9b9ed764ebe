// Stands in for the J# class library (vjslib), package java.io: only the members the library calls.
namespace java.io
{
	public class IOException : java.lang.Exception
	{
		public IOException()
		{
		}

		public IOException(string message) : base(message)
		{
		}
	}

	public abstract class InputStream
	{
		// Returns the next byte as 0..255, or -1 at the end of the data.
		public abstract int read();

		public virtual int read(sbyte[] b)
		{
			return read(b, 0, b.Length);
		}

		// Reads up to len bytes; returns how many, or -1 at the end of the data.
		public virtual int read(sbyte[] b, int off, int len)
		{
			int count = 0;
			while (count < len)
			{
				int c = read();
				if (c == -1)
					break;
				b[off + count++] = (sbyte)c;
			}
			return (count == 0 && len > 0) ? -1 : count;
		}

		public virtual void close()
		{
		}

		// Reads a .NET stream's bytes into a Java byte array, with Java's end of data.
		internal static int readFrom(System.IO.Stream stream, sbyte[] b, int off, int len)
		{
			if (len == 0)
				return 0;
			byte[] buffer = new byte[len];
			int count;
			try
			{
				count = stream.Read(buffer, 0, len);
			}
			catch (System.Exception e) when (e is System.IO.IOException || e is System.IO.InvalidDataException)
			{
				throw new IOException(e.Message);
			}
			System.Buffer.BlockCopy(buffer, 0, b, off, count);
			return count == 0 ? -1 : count;
		}
	}

	public class FileInputStream : InputStream
	{
		private readonly System.IO.Stream stream;

		public FileInputStream(string name)
		{
			try
			{
				stream = System.IO.File.OpenRead(name);
			}
			catch (System.Exception e)
			{
				throw new IOException(name + ": " + e.Message);
			}
		}

		public override int read()
		{
			return stream.ReadByte();
		}

		public override int read(sbyte[] b, int off, int len)
		{
			return readFrom(stream, b, off, len);
		}

		public override void close()
		{
			stream.Dispose();
		}
	}

	public interface FilenameFilter
	{
		bool accept(File dir, string name);
	}

	public class File
	{
		private readonly string path;

		public File(string path)
		{
			this.path = path;
		}

		public string getPath()
		{
			return path;
		}

		// The names of the folder's entries that the filter accepts (all when it is null), or null
		// when there is no such folder.
		public string[] list(FilenameFilter filter)
		{
			if (!System.IO.Directory.Exists(path))
				return null;
			System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
			foreach (string entry in System.IO.Directory.GetFileSystemEntries(path))
			{
				string name = System.IO.Path.GetFileName(entry);
				if (filter == null || filter.accept(this, name))
					names.Add(name);
			}
			names.Sort(System.StringComparer.Ordinal);
			return names.ToArray();
		}
	}
}
