/*
 * Tests language pack discovery: .lang markers under ResourceFiles/LanguagePacks count as PRIVATE,
 * and those in the backup folder as CENTRAL. Discover writes the configuration naming the backup
 * folder, then builds a LanguageManagerImpl for version 3.3.2 and runs discoverLanguages, so
 * markers are written first. The adaptor's Logged lines record each rejected marker.
 */
using System.IO;
using System.Linq;
using com.obrotro.wi.localization;
using com.obrotro.wi.types;
using com.obrotro.wi.util;
using com.obrotro.wing.util;
using Example;
using Xunit;

public class LanguagePackTests
{
	private const string KEY_BACKUP = "LanguagePackBackupDirectory";
	private readonly string folder = TestFiles.NewFolder();
	private FolderEnvironmentAdaptor adaptor;

	private void Marker(string path, string content)
	{
		TestFiles.Write(folder, path, content);
	}

	private LanguageManager Discover()
	{
		TestFiles.Write(folder, FolderEnvironmentAdaptor.CONFIGURATION_FILE, KEY_BACKUP + "=" + Path.Combine(folder, "backup") + "\n");
		adaptor = new FolderEnvironmentAdaptor(folder);
		// Markers of 3.3 and 3.3.9 are expected to pass against 3.3.2, while 3.2 and 4.3 are
		// rejected.
		LanguageManager manager = new LanguageManagerImpl(adaptor, KEY_BACKUP, new VersionNumber("3.3.2"));
		manager.discoverLanguages();
		return manager;
	}

	private static java.util.Locale Locale(string s)
	{
		return Locales.fromString(s);
	}

	/// <summary>
	/// Feeds locales one by one to the Enumeration overload of getBestMatch.
	/// </summary>
	private class LocaleEnumeration : java.util.Enumeration
	{
		private readonly string[] locales;
		private int next;

		public LocaleEnumeration(params string[] locales)
		{
			this.locales = locales;
		}

		public bool hasMoreElements()
		{
			return next < locales.Length;
		}

		public object nextElement()
		{
			return Locale(locales[next++]);
		}
	}

	[Fact]
	public void ListsBundledThenBackupPacksSortedByFriendlyName()
	{
		Marker("ResourceFiles/LanguagePacks/fr.lang", "FRIENDLYNAME=Français\nVERSION=3.3.9\n");
		Marker("ResourceFiles/LanguagePacks/en.lang", "FRIENDLYNAME=English\nVERSION=3.3\n");
		Marker("backup/es.lang", "FRIENDLYNAME=Español\nVERSION=3.3\n");
		Marker("backup/fr.lang", "FRIENDLYNAME=French (backup)\nVERSION=3.3\n");

		LanguagePack[] packs = Discover().getLanguagePacks();

		// fr is in both places and the bundled Français wins; es, found only in backup, is
		// CENTRAL; the order follows the friendly names.
		Assert.Equal(new[] { "English en PRIVATE", "Español es CENTRAL", "Français fr PRIVATE" },
			packs.Select(p => p.getFriendlyName() + " " + Locales.toString(p.getLocale()) + " " + p.getLocation()));
		Assert.Empty(adaptor.Logged);
	}

	[Fact]
	public void LogsAndSkipsRejectedMarkers()
	{
		Marker("ResourceFiles/LanguagePacks/en.lang", "FRIENDLYNAME=English\nVERSION=3.3\n");
		Marker("ResourceFiles/LanguagePacks/nn.lang", "friendlyName=Norsk\nVERSION=3.3\n");
		Marker("ResourceFiles/LanguagePacks/de.lang", "FRIENDLYNAME=Deutsch\n");
		Marker("ResourceFiles/LanguagePacks/it.lang", "FRIENDLYNAME=Italiano\nVERSION=3.2\n");
		Marker("backup/pt.lang", "FRIENDLYNAME=Português\nVERSION=4.3\n");
		Marker("backup/english.lang", "FRIENDLYNAME=English\nVERSION=3.3\n");
		Marker("backup/readme.txt", "not a marker");

		LanguageManager manager = Discover();

		Assert.Equal(new[] { "English" }, manager.getLanguagePacks().Select(p => p.getFriendlyName()));
		// The log order is not fixed, so both lists are sorted. english.lang fails by its name,
		// nn.lang has a lower-case key, and de.lang lacks VERSION; readme.txt is skipped without a
		// log line.
		Assert.Equal(new[] {
			"ERROR InvalidMarker: english.lang", "ERROR InvalidVersion: it.lang, 3.2", "ERROR InvalidVersion: pt.lang, 4.3",
			"ERROR InvalidMarker: nn.lang", "ERROR MissingVersion: de.lang" }.OrderBy(s => s), adaptor.Logged.OrderBy(s => s));
	}

	[Fact]
	public void BestMatchFallsBackToCountryThenLanguage()
	{
		Marker("ResourceFiles/LanguagePacks/en.lang", "FRIENDLYNAME=English\nVERSION=3.3\n");
		Marker("ResourceFiles/LanguagePacks/en_US.lang", "FRIENDLYNAME=English (US)\nVERSION=3.3\n");
		Marker("backup/fr.lang", "FRIENDLYNAME=Français\nVERSION=3.3\n");

		LanguageManager manager = Discover();

		// en_US_WIN drops its variant to en_US, en_GB drops its country to en, and de_DE has no
		// pack.
		Assert.Equal(Locale("en_US"), manager.getBestMatch(Locale("en_US_WIN")));
		Assert.Equal(Locale("en"), manager.getBestMatch(Locale("en_GB")));
		Assert.Null(manager.getBestMatch(Locale("de_DE")));
		// The first locale with any match wins: de has none, and fr_CA falls back to fr before en
		// is tried.
		Assert.Equal(Locale("fr"), manager.getBestMatch(new[] { Locale("de"), Locale("fr_CA"), Locale("en") }));
		Assert.Equal(Locale("en_US"), manager.getBestMatch(new LocaleEnumeration("de", "en_US_WIN", "fr")));
		Assert.Null(manager.getBestMatch(new LocaleEnumeration("de", "it")));
		Assert.Equal(Path.Combine(folder, "backup"), manager.getPath(KEY_BACKUP));
	}
}
