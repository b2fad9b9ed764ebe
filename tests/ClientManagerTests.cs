/*
 * Tests how client installer packages are located. Each test writes packages into a temp folder,
 * private ones under ResourceFiles/MPSClients and central ones under common, and configures a file
 * name and directory per platform. It then builds a ClientManager over a FolderEnvironmentAdaptor
 * rooted at that folder. It checks the URL, version and on-server flag of each package found, and
 * the adaptor's log. The constructor writes the configuration file and configures Windows and Mac;
 * tests add or replace configurations before calling Manager.
 */
using System.IO;
using System.IO.Compression;
using com.obrotro.wi.config;
using com.obrotro.wi.config.client;
using com.obrotro.wi.localization;
using com.obrotro.wi.types;
using com.obrotro.wi.util;
using com.obrotro.wing.util;
using Example;
using Xunit;

public class ClientManagerTests
{
	private const string PRIVATE = "ResourceFiles/MPSClients/";
	private readonly string folder = TestFiles.NewFolder();
	/// <summary>
	/// Maps each ClientPlatform to its ClientPackageConfig; put replaces an earlier entry, so
	/// calling Configure again overrides the constructor's Windows or Mac setup.
	/// </summary>
	private readonly java.util.HashMap configs = new java.util.HashMap();
	private FolderEnvironmentAdaptor adaptor;

	public ClientManagerTests()
	{
		// Names folder/common as the central clients directory and maps the MPSClients resource
		// root, which is why central packages go under common and private ones under PRIVATE.
		TestFiles.Write(folder, FolderEnvironmentAdaptor.CONFIGURATION_FILE,
			"CommonClientsDirectory=" + Path.Combine(folder, "common") + "\nRESOURCE-ROOT:MPSClients=/ResourceFiles/MPSClients\n");
		Configure(ClientPlatform.WINDOWS, new ClientPackageConfig("setup.msi", "windows", false, null, null));
		Configure(ClientPlatform.MAC, new ClientPackageConfig("client.dmg", "mac", false, null, null));
	}

	private void Configure(ClientPlatform platform, ClientPackageConfig config)
	{
		configs.put(platform, config);
	}

	private void Package(string path, string version)
	{
		TestFiles.Write(folder, path, "installer data\nClientVersion=" + version + "\n");
	}

	private ClientManager Manager()
	{
		adaptor = new FolderEnvironmentAdaptor(folder);
		return new ClientManager(adaptor, new ClientDeploymentConfiguration(configs));
	}

	private static string Describe(ClientPackage package)
	{
		// A null URL or version adds an empty part, so "  False" means neither was found.
		return package.getUrl() + " " + package.getVersion() + " " + package.isOnServer();
	}

	private static java.util.Locale Locale(string s)
	{
		return Locales.fromString(s);
	}

	[Fact]
	public void FindsPrivateAndCentralPackagesWithTheirUrlAndVersion()
	{
		Package(PRIVATE + "en/windows/setup.msi", "3.3.1.12");
		Package("common/en/mac/client.dmg", "3.3.2.5");

		ClientManager manager = Manager();

		ClientPackage windows = manager.getClientPackage(ClientPlatform.WINDOWS, Locale("en"));
		Assert.Equal("../ResourceFiles/MPSClients/en/windows/setup.msi 3.3.1.12 True", Describe(windows));
		// Dropping the leading "../" leaves a path relative to folder, showing that the URL names
		// the file written above.
		Assert.True(File.Exists(Path.Combine(folder, windows.getUrl().Substring(3))));
		Assert.Equal("../Clients_common/en/mac/client.dmg 3.3.2.5 True", Describe(manager.getClientPackage(ClientPlatform.MAC, Locale("en"))));
		Assert.Empty(adaptor.Logged);
	}

	[Fact]
	public void APrivatePackageWinsAndOnlyTheConfiguredNameAndDirectoryMatch()
	{
		Package(PRIVATE + "en/windows/setup.msi", "3.3.1.1");
		Package("common/en/windows/setup.msi", "3.3.1.2");
		Package(PRIVATE + "de/other/setup.msi", "3.3.1.3");
		Package(PRIVATE + "de/windows/setup.exe", "3.3.1.4");

		ClientManager manager = Manager();

		Assert.Equal("3.3.1.1", manager.getClientPackage(ClientPlatform.WINDOWS, Locale("en")).getVersion().ToString());
		Assert.Equal("3.3.1.1", manager.getClientPackage(ClientPlatform.WINDOWS, Locale("de")).getVersion().ToString());
	}

	[Fact]
	public void TheLocaleFallsBackToCountryLanguageDefaultThenEnglish()
	{
		Package(PRIVATE + "fr_CA/windows/setup.msi", "1.0.0");
		Package(PRIVATE + "de/windows/setup.msi", "2.0.0");
		Package("common/en/windows/setup.msi", "3.0.0");
		ClientManager manager = Manager();
		java.util.Locale defaultLocale = ResourceManager.defaultLocale;
		// defaultLocale is static and shared, so it is restored in finally. With it: fr_CA_WIN
		// drops its variant to fr_CA, de_AT drops its country to de, and fr finds neither fr nor
		// it and ends at English; with de as the default, fr gives 2.0.0.
		try
		{
			ResourceManager.defaultLocale = Locale("it");
			Assert.Equal("1.0.0", manager.getClientPackage(ClientPlatform.WINDOWS, Locale("fr_CA_WIN")).getVersion().ToString());
			Assert.Equal("2.0.0", manager.getClientPackage(ClientPlatform.WINDOWS, Locale("de_AT")).getVersion().ToString());
			Assert.Equal("3.0.0", manager.getClientPackage(ClientPlatform.WINDOWS, Locale("fr")).getVersion().ToString());
			ResourceManager.defaultLocale = Locale("de");
			Assert.Equal("2.0.0", manager.getClientPackage(ClientPlatform.WINDOWS, Locale("fr")).getVersion().ToString());
		}
		finally
		{
			ResourceManager.defaultLocale = defaultLocale;
		}
	}

	[Fact]
	public void AMuiPackageIsFoundWithoutALocaleAndAZipIsScanned()
	{
		Configure(ClientPlatform.LINUX, new ClientPackageConfig("client.zip", "mui", true, null, null));
		string zip = Path.Combine(folder, PRIVATE + "mui/client.zip");
		Directory.CreateDirectory(Path.GetDirectoryName(zip));
		using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
		{
			archive.CreateEntry("readme.txt");
			using (StreamWriter writer = new StreamWriter(archive.CreateEntry("bin/version.txt").Open()))
				writer.Write("ClientVersion=5.1.0.2");
		}

		Assert.Equal("../ResourceFiles/MPSClients/mui/client.zip 5.1.0.2 True", Describe(Manager().getClientPackage(ClientPlatform.LINUX, null)));
	}

	[Fact]
	public void AnInstallerWithoutThePrefixGivesItsProductVersion()
	{
		Configure(ClientPlatform.WINDOWS, new ClientPackageConfig("setup.exe", "windows", false, null, null));
		Directory.CreateDirectory(Path.Combine(folder, PRIVATE + "en/windows"));
		File.Copy(typeof(ClientManagerTests).Assembly.Location, Path.Combine(folder, PRIVATE + "en/windows/setup.exe"));

		Assert.Equal("1.2.3.4", Manager().getClientPackage(ClientPlatform.WINDOWS, Locale("en")).getVersion().ToString());
	}

	[Fact]
	public void AnUnreadableVersionIsLoggedAsAnError()
	{
		TestFiles.Write(folder, "common/en/mac/client.dmg", "no version here");

		ClientPackage package = Manager().getClientPackage(ClientPlatform.MAC, Locale("en"));

		Assert.Equal("../Clients_common/en/mac/client.dmg  True", Describe(package));
		// Without the marker the version is empty but the package is still reported, and one error
		// naming the file is logged.
		Assert.Equal(new[] { "ERROR CannotDetectClientVersion: client.dmg" }, adaptor.Logged);
	}

	[Fact]
	public void ConfiguredValuesOverrideOrStandInForThePackage()
	{
		Configure(ClientPlatform.WINDOWS, new ClientPackageConfig("setup.msi", "windows", false, "http://downloads/setup.msi", new VersionNumber("9.9")));
		Configure(ClientPlatform.MAC, new ClientPackageConfig("client.dmg", "mac", false, "http://downloads/client.dmg", null));
		Package(PRIVATE + "en/windows/setup.msi", "3.3.1.12");

		ClientManager manager = Manager();

		// A configured URL and version replace the package's own; a URL alone still counts as on
		// the server for Mac, with no file written; unconfigured Linux gives nothing and False.
		Assert.Equal("http://downloads/setup.msi 9.9 True", Describe(manager.getClientPackage(ClientPlatform.WINDOWS, Locale("en"))));
		Assert.Equal("http://downloads/client.dmg  True", Describe(manager.getClientPackage(ClientPlatform.MAC, Locale("en"))));
		Assert.Equal("  False", Describe(manager.getClientPackage(ClientPlatform.LINUX, Locale("en"))));
	}
}
