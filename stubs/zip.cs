// Stands in for the J# class library (vjslib), package java.util.zip: only the members the library
// calls, reading the archive through System.IO.Compression.
using System.IO;
using System.IO.Compression;

namespace java.util.zip
{
	public class ZipEntry
	{
		private readonly string name;

		internal ZipEntry(string name)
		{
			this.name = name;
		}

		public override string ToString()
		{
			return name;
		}
	}

	// Reads the entries in archive order; read() gives the current entry's bytes and -1 at its end.
	public class ZipInputStream : java.io.InputStream
	{
		private readonly ZipArchive archive;
		private int nextIndex;
		private Stream entryStream;

		public ZipInputStream(java.io.InputStream @in)
		{
			MemoryStream data = new MemoryStream();
			sbyte[] buffer = new sbyte[8192];
			int count;
			while ((count = @in.read(buffer)) != -1)
			{
				byte[] bytes = new byte[count];
				System.Buffer.BlockCopy(buffer, 0, bytes, 0, count);
				data.Write(bytes, 0, count);
			}
			@in.close();
			data.Position = 0;
			try
			{
				archive = new ZipArchive(data, ZipArchiveMode.Read);
			}
			catch (InvalidDataException e)
			{
				throw new java.io.IOException(e.Message);
			}
		}

		// Opens the next entry, or returns null after the last one.
		public ZipEntry getNextEntry()
		{
			closeEntry();
			if (nextIndex >= archive.Entries.Count)
				return null;
			ZipArchiveEntry entry = archive.Entries[nextIndex++];
			try
			{
				entryStream = entry.Open();
			}
			catch (InvalidDataException e)
			{
				throw new java.io.IOException(e.Message);
			}
			return new ZipEntry(entry.FullName);
		}

		public void closeEntry()
		{
			if (entryStream != null)
			{
				entryStream.Dispose();
				entryStream = null;
			}
		}

		public override int read()
		{
			sbyte[] one = new sbyte[1];
			return read(one, 0, 1) == -1 ? -1 : one[0] & 255;
		}

		public override int read(sbyte[] b, int off, int len)
		{
			return entryStream == null ? -1 : readFrom(entryStream, b, off, len);
		}

		public override void close()
		{
			closeEntry();
			archive.Dispose();
		}
	}
}
