/*
 * Tests the version scanners. BinaryDataScanner reads the version after the ClientVersion= prefix
 * in a stream's bytes, or in each entry of a zip. FileVersionInfoScanner reads an executable's
 * product version. Extract and ExtractFromZip write the given text to files in a fresh folder and
 * scan them.
 */
using System.IO;
using System.IO.Compression;
using System.Text;
using com.obrotro.wi.localization;
using Xunit;

public class VersionScannerTests
{
	private const string PREFIX = "ClientVersion=";
	private readonly string folder = TestFiles.NewFolder();

	private string Extract(string content)
	{
		return new BinaryDataScanner().extractVersion(new java.io.FileInputStream(TestFiles.Write(folder, "data.bin", content)), PREFIX);
	}

	private string ExtractFromZip(params string[] entries)
	{
		string zip = Path.Combine(folder, "data.zip");
		using (ZipArchive archive = new ZipArchive(File.Create(zip), ZipArchiveMode.Create))
			for (int i = 0; i < entries.Length; i++)
				using (Stream entry = archive.CreateEntry("entry" + i).Open())
					entry.Write(Encoding.ASCII.GetBytes(entries[i]), 0, entries[i].Length);
		return new BinaryDataScanner().extractZipVersion(new java.io.FileInputStream(zip), PREFIX);
	}

	private static string ProductVersion(string path)
	{
		java.io.InputStream stream = new java.io.FileInputStream(path);
		try
		{
			return new FileVersionInfoScanner().parseProductVersion(stream);
		}
		finally
		{
			stream.close();
		}
	}

	[Fact]
	public void ReadsTheProductVersionOfABuiltAssembly()
	{
		// tests/Localization.Tests.csproj sets this version.
		Assert.Equal("1.2.3.4", ProductVersion(typeof(VersionScannerTests).Assembly.Location));
	}

	[Fact]
	public void GivesNoProductVersionWithoutACompleteVersionStructure()
	{
		Assert.Null(ProductVersion(TestFiles.Write(folder, "plain.exe", "no version resource here")));
		// The signature followed by fewer bytes than the version fields need. Written reversed, so
		// that this assembly's own data holds no signature before its version resource.
		byte[] bytes = { 0, 0, 0, 1, 0, 1, 0xFE, 0xEF, 0x04, 0xBD, 0x5A, 0x4D };
		System.Array.Reverse(bytes);
		string truncated = Path.Combine(folder, "truncated.exe");
		File.WriteAllBytes(truncated, bytes);
		Assert.Null(ProductVersion(truncated));
	}

	[Fact]
	public void FindsTheVersionAfterThePrefixInPlainBytes()
	{
		Assert.Equal("3.3.1.12", Extract("header\0\x01" + PREFIX + "3.3.1.12\0trailer"));
		// The invalid "1..2" after the first prefix is passed over, and the scan goes on to the
		// second prefix.
		Assert.Equal("2.0.1", Extract(PREFIX + "1..2 " + PREFIX + "2.0.1"));
	}

	[Fact]
	public void FindsTheVersionInTheSecondEntryOfAZip()
	{
		// In the first entry a space follows the prefix, so the version comes from the second
		// entry.
		Assert.Equal("4.0.2.1", ExtractFromZip("first entry, " + PREFIX + " none", "second entry " + PREFIX + "4.0.2.1\n"));
	}

	[Fact]
	public void GivesNullWhenNoValidVersionFollowsThePrefix()
	{
		Assert.Null(Extract(PREFIX + "abc"));
		// A five-part number, a leading dot, or a version without the prefix all give null.
		Assert.Null(Extract(PREFIX + "1.2.3.4.5 "));
		Assert.Null(Extract("3.3.1.0 without the prefix"));
		Assert.Null(ExtractFromZip("no prefix", PREFIX + ".1.2.3"));
	}
}
