/*
 * Tests GString, the string table read from .ini and .gstr files in culture sections, with
 * settings from the current user's registry. Each test sets the culture and clears the singleton,
 * so that the next access reads files, culture and registry afresh. Dispose undoes the culture,
 * the registry values and the singleton.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Threading;
using IXVEVO.CUE.CPC.Localization;
using IXVEVO.CUE.CPC.Utilities;
using Microsoft.Win32;
using Xunit;

public class GStringTests : IDisposable
{
	private readonly CultureInfo culture = Thread.CurrentThread.CurrentCulture;
	private readonly string folder = TestFiles.NewFolder();

	public void Dispose()
	{
		Thread.CurrentThread.CurrentCulture = culture;
		using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Utils.HKCU_KEY))
		{
			key.DeleteValue("GString.silentFail", false);
			key.DeleteValue("InstallDir", false);
		}
		ResetInstance();
	}

	// GString reads the culture and the registry once, when its single instance is created.
	private static void ResetInstance()
	{
		// The field is non-public, so it is cleared through reflection, and the next access builds
		// a new instance.
		typeof(GString).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	private static GString Create(string cultureName, string folders)
	{
		Thread.CurrentThread.CurrentCulture = new CultureInfo(cultureName);
		ResetInstance();
		return GString.GetInstance(folders);
	}

	private static void SetHkcu(string name, object value)
	{
		using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Utils.HKCU_KEY))
			key.SetValue(name, value);
	}

	[Fact]
	public void LooksUpAnIdWithArgumentsFromTheCallersFolder()
	{
		TestFiles.Write(folder, "strings.ini", "[DEFAULT]\nGREETING = Hello, {0}!\n");

		GString strings = Create("en-US", folder);

		// The id "Gree ting" finds GREETING, so lookup is expected to ignore case and spaces.
		Assert.Equal("Hello, Ada!", strings["Gree ting", "Ada"]);
		Assert.Same(strings, GString.Instance);
	}

	[Fact]
	public void ReadsTheCulturesSectionsOnlyAndTheMostSpecificWins()
	{
		TestFiles.Write(folder, "lg.ini", "[FR_CA]\nC = fr_ca\n[DE]\nD = de\n[FR]\nB = fr\nC = fr\n[DEFAULT]\nA = default\nB = default\nC = default\nD = default\n");

		GString strings = Create("fr-CA", folder);

		// Under fr-CA, the FR_CA, FR and DEFAULT sections are read and DE is not: B comes from FR,
		// C from FR_CA, and D stays at DEFAULT.
		Assert.Equal("default fr fr_ca default", strings["A"] + " " + strings["B"] + " " + strings["C"] + " " + strings["D"]);
	}

	[Fact]
	public void LoadsMaskByMaskAndALaterFolderWins()
	{
		string second = TestFiles.NewFolder();
		TestFiles.Write(folder, "one.gstr", "[DEFAULT]\nK = first gstr\nM = first gstr\n");
		TestFiles.Write(second, "two.gstr", "[DEFAULT]\nK = second gstr\n");
		TestFiles.Write(folder, "strings.ini", "[DEFAULT]\nM = first ini\n");

		GString strings = Create("en-US", folder + ";" + second);

		// K: the later folder replaces the first. M: strings.ini is read after the same folder's
		// .gstr files.
		Assert.Equal("second gstr", strings["K"]);
		Assert.Equal("first ini", strings["M"]);
	}

	[Fact]
	public void ChoosesSingularOrPluralByAnIntegerArgument()
	{
		TestFiles.Write(folder, "strings.ini", "[DEFAULT]\nFILES.SINGULAR = {0} file\nFILES.PLURAL = {0} files\nFILES = {0} file(s)\nTHINGS = {0} things\n");

		GString strings = Create("en-US", folder);

		// An integer 1, int or long, picks .SINGULAR, and a short 2 picks .PLURAL; the string "1"
		// gets plain FILES, and THINGS has no variants.
		Assert.Equal("1 file", strings["files", 1]);
		Assert.Equal("1 file", strings["files", 1L]);
		Assert.Equal("2 files", strings["files", (short)2]);
		Assert.Equal("1 file(s)", strings["files", "1"]);
		Assert.Equal("1 things", strings["things", 1]);
	}

	[Fact]
	public void DecodesEscapesAndRejectsHexAndOctal()
	{
		TestFiles.Write(folder, "strings.ini", "[DEFAULT]\nTEXT = a\\tb\\nc\\\\d\nHEX = \\x41\nOCTAL = \\101\n");

		GString strings = Create("en-US", folder);

		Assert.Equal("a\tb\nc\\d", strings["TEXT"]);
		Assert.Contains("Hex", Assert.Throws<ArgumentException>(() => strings["HEX"]).Message);
		Assert.Contains("Octal", Assert.Throws<ArgumentException>(() => strings["OCTAL"]).Message);
	}

	[Fact]
	public void AMissingIdIsReportedUnlessSilentFailIsSet()
	{
		Assert.Equal("Missing string id \"no such id\".", Create("en-US", folder)["no such id"]);

		// Create resets the singleton, so the new instance reads silentFail.
		SetHkcu("GString.silentFail", 1);

		Assert.Equal("", Create("en-US", folder)["no such id"]);
	}

	[Fact]
	public void SearchesTheInstallFolderAndItsResFolder()
	{
		TestFiles.Write(folder, "strings.ini", "[DEFAULT]\nFROM.CUE = install folder\n");
		TestFiles.Write(folder, "res/res.gstr", "[DEFAULT]\nFROM.RES = res folder\n");
		// With no folders given, the instance searches the InstallDir folder and its res
		// subfolder.
		SetHkcu("InstallDir", folder);
		Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
		ResetInstance();

		GString strings = GString.Instance;

		Assert.Equal("install folder", strings["FROM.CUE"]);
		Assert.Equal("res folder", strings["FROM.RES"]);
	}
}
