/*
 * Picks the installed language that best serves the requested locales, and hands storage and
 * discovery to the LanguageRegistry in langRegistry. LanguageManagerImpl builds that registry from
 * the host's adaptor, a configuration key and the product version, and passes discoverLanguages on
 * to it. Requests are tried in order, each locale widened step by step, and the first match wins.
 */
using System.IO;

namespace com.obrotro.wi.localization {
    public abstract class LanguageManager : ResourceManager {
        /// <summary>
        /// Set only by a subclass constructor; the base constructor leaves it null, so every query
        /// below needs a subclass that assigns it first.
        /// </summary>
        public LanguageRegistry langRegistry;
        /// <summary>
        /// False unless set, since a static bool defaults to false; it switches tracing for every
        /// instance at once.
        /// </summary>
        public static bool LANGUAGE_PACKS_TRACING_ENABLED;
        public abstract void discoverLanguages();

        /// <summary>
        /// A null array gives null, and the first desired locale with any match wins, even when a
        /// later one would match exactly.
        /// </summary>
        public virtual java.util.Locale getBestMatch(java.util.Locale[] desiredLocales) {
            if (desiredLocales != null) {
                for (var index = 0; index < desiredLocales.Length; index++) {
                    var match = getBestMatch(desiredLocales[index]);
                    if (match != null) {
                        return match;
                    }
                }
            }

            return null;
        }

        public virtual java.util.Locale getBestMatch(java.util.Enumeration desiredLocales) {
            if (desiredLocales != null) {
                while (desiredLocales.hasMoreElements()) {
                    var match = getBestMatch((java.util.Locale)desiredLocales.nextElement());
                    if (match != null) {
                        return match;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Widens in three steps, dropping the variant and then the country: "en_US_WIN" tries
        /// en_US_WIN, then en_US, then en, and gives null if none is available.
        /// </summary>
        public virtual java.util.Locale getBestMatch(java.util.Locale locale) {
            var candidate = locale;
            java.util.Locale match;
            if (langRegistry.isLanguageAvailable(candidate)) {
                match = candidate;
            }
            else {
                candidate = new java.util.Locale(locale.getLanguage(), locale.getCountry());

                if (langRegistry.isLanguageAvailable(candidate)) {
                    match = candidate;
                }
                else {
                    candidate = new java.util.Locale(locale.getLanguage(), "");
                    match = langRegistry.isLanguageAvailable(candidate) ? candidate : null;
                }
            }

            return match;
        }

        public virtual LanguagePack[] getLanguagePacks() {
            return langRegistry.getLanguagePacks();
        }

        public virtual LanguagePack getLanguagePack(java.util.Locale locale) {
            return langRegistry.getLanguagePack(locale);
        }

        public override void trace(string message) {
            if (LANGUAGE_PACKS_TRACING_ENABLED) {
                com.obrotro.wi.util.Trace.trace(this, message);
            }
        }

        public virtual string getPath(string key) {
            // Reads the configured value as a path split on the platform separator and writes it
            // back with that same separator.
            var tokenizedPath = langRegistry.getConfigurationValueAsTokenizedPath(key, Path.DirectorySeparatorChar);
            return tokenizedPath.toString(Path.DirectorySeparatorChar);
        }

        public virtual bool isLanguageAvailable(java.util.Locale locale) {
            return langRegistry.isLanguageAvailable(locale);
        }

        public LanguageManager() {
        }
    }

    /// <summary>
    /// The language manager a host creates: one registry over the bundled language packs and the
    /// backup folder named by the configuration.
    /// </summary>
    public class LanguageManagerImpl : LanguageManager {
        public LanguageManagerImpl(com.obrotro.wing.StaticEnvironmentAdaptor envAdaptor, string backupLocationKey,
            com.obrotro.wi.util.VersionNumber version) {
            langRegistry = new LanguageRegistry(envAdaptor, backupLocationKey, version);
        }

        public override void discoverLanguages() {
            langRegistry.discoverLanguagePacks();
        }
    }
}
