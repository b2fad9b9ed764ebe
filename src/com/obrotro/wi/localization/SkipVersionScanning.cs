using System;
using System.IO;

namespace com.obrotro.wi.localization {
    public class BinaryDataScanner {
        private const int SCAN_PREFIX = 1;
        private const int SCAN_VERSION = 2;
        private int scanState;
        private int prefixMatchIndex;
        private int numDots;
        private System.Text.StringBuilder output;

        /// <summary>
        /// Scans the whole stream and closes it afterwards, whether or not a version was found. A
        /// failure to close is ignored.
        /// </summary>
        public virtual string extractVersion(java.io.InputStream @is, string prefixString) {
            var fbis = new FastBufferedInputStream(@is);

            var version = scanInternal(fbis, prefixString);

            try {
                fbis.close();
            } catch (java.io.IOException) {
            }

            return version;
        }

        /// <summary>
        /// Scans each ZIP entry in order and returns the first version found. Returns null if no
        /// entry matches or reading the archive fails. The archive stream is always closed.
        /// </summary>
        public virtual string extractZipVersion(java.io.InputStream @is, string prefixString) {
            java.util.zip.ZipInputStream zis = null;
            try {
                zis = new java.util.zip.ZipInputStream(@is);
                // One buffer sits over the ZipInputStream for every entry. Bytes of one entry
                // buffered but not yet read are dropped once the next entry starts, because the
                // ZipInputStream then returns end of data for the old entry.
                var fbis = new FastBufferedInputStream(zis);
                while (zis.getNextEntry() != null) {
                    try {
                        var version = scanInternal(fbis, prefixString);
                        if (version != null) {
                            return version;
                        }
                    } finally {
                        // Closes the entry even after a match, so the return leaves the archive in
                        // a consistent state before it is closed.
                        zis.closeEntry();
                    }
                }

                return null;
            } catch (java.io.IOException) {
                return null;
            } finally {
                if (zis != null) {
                    try {
                        zis.close();
                    } catch (java.io.IOException) {
                    }
                }
            }
        }

        private string scanInternal(FastBufferedInputStream fbis, string prefixString) {
            var prefix = prefixString.ToCharArray();
            var found = false;
            int c;

            try {
                // Clears state left by an earlier scan, so one scanner can be used for each ZIP
                // entry in turn.
                reset();
                do {
                    c = fbis.read();
                    switch (scanState) {
                        case SCAN_PREFIX:
                            if (c == prefix[prefixMatchIndex]) {
                                if ((prefixMatchIndex += 1) == prefix.Length) {
                                    scanState = SCAN_VERSION;
                                }
                            }
                            else {
                                // On a mismatch the character may itself start the prefix again,
                                // so the index becomes 1 rather than 0. Only the first prefix
                                // character is rechecked, so a prefix that repeats its own opening
                                // characters can miss an overlapping match.
                                prefixMatchIndex = c != prefix[0] ? 0 : 1;
                            }
                            break;
                        case SCAN_VERSION:
                            if (Char.IsDigit((char)c)) {
                                output.Append((char)c);
                            }
                            else if (c == '.') {
                                // A dot must follow a digit. A leading dot or two dots in a row
                                // abandon this candidate and go back to looking for the prefix.
                                if (output.Length == 0 || !Char.IsDigit(output[output.Length - 1])) {
                                    reset();
                                }
                                else if (numDots > 3) {
                                    reset();
                                }
                                else {
                                    output.Append((char)c);
                                    numDots++;
                                }
                            }
                            else if ((numDots == 2 || numDots == 3) && Char.IsDigit(output[output.Length - 1])) {
                                found = true;
                            }
                            else {
                                // The ending character might start the next prefix, so the prefix
                                // match is primed from it the same way as in the prefix state.
                                reset();
                                prefixMatchIndex = c != prefix[0] ? 0 : 1;
                            }
                            break;
                        default:
                            throw new java.lang.IllegalStateException("invalid scanState");
                    }
                } while (!found && c != -1);
            } catch (java.io.IOException) {
                return null;
            }

            return !found ? null : output.ToString();
        }

        private void reset() {
            scanState = SCAN_PREFIX;
            prefixMatchIndex = 0;
            numDots = 0;
            output = new System.Text.StringBuilder();
        }

        public BinaryDataScanner() {
            scanState = SCAN_PREFIX;
            prefixMatchIndex = 0;
            numDots = 0;
        }
    }

    /// <summary>
    /// A minimal unsynchronized byte reader over a Java InputStream. It refills a 16 KB buffer only
    /// when the buffer is used up. It must not be read after close, since the stream and buffer
    /// become null.
    /// </summary>
    public class FastBufferedInputStream {
        private const int BUF_SIZE = 16384;
        private java.io.InputStream @in;
        private sbyte[] buf;
        private int ptr;
        private int count;

        public FastBufferedInputStream(java.io.InputStream @in) {
            this.@in = @in;
            buf = new sbyte[BUF_SIZE];
            ptr = 0;
            count = 0;
        }

        public virtual int read() {
            if (ptr >= count) {
                // read(buf) may return 0 or -1. Both are taken as end of data, so a stream that
                // returns 0 without being at its end is cut short.
                count = @in.read(buf);
                if (count < 1) {
                    return -1;
                }

                ptr = 0;
            }

            // Masks the signed byte to 0..255, so byte -1 (0xFF) is never confused with end of
            // stream (-1).
            return buf[ptr++] & 255;
        }

        public virtual void close() {
            if (@in != null) {
                @in.close();
                @in = null;
                buf = null;
            }
        }
    }

    /// <summary>
    /// Indexes the installer packages found on disk by platform and locale, and hands out their
    /// URLs and versions.
    /// </summary>
    public class ClientManager : ResourceManager {
        public static string RESBUNDLE;
        private const string DIR_COMMON_CLIENTS = "Clients_common";
        private const string DIR_PRIVATE_CLIENTS_KEY = "RESOURCE-ROOT:MPSClients";
        private static string CLIENTS_RESOURCE_ROOT;
        private static com.obrotro.wi.util.path.TokenizedPath CLIENTS_SUB_PATH;
        private static string KEY_COMMON_CLIENTS;
        private static string MSG_DETECT_VERSION;

        private static readonly java.util.Map versionDetectedMatchPrefixes;

        /// <summary>
        /// Private clients sit under ResourceFiles/MPSClients of the web application, so the host
        /// configures RESOURCE-ROOT:MPSClients as "/ResourceFiles/MPSClients" for their URLs to
        /// name the files that their streams read.
        /// </summary>
        static ClientManager() {
            RESBUNDLE = "com.obrotro.wi.localization.ClientMessages";
            CLIENTS_RESOURCE_ROOT = "ResourceFiles";
            CLIENTS_SUB_PATH = new com.obrotro.wi.util.path.TokenizedPath("ResourceFiles/MPSClients");
            KEY_COMMON_CLIENTS = "CommonClientsDirectory";
            MSG_DETECT_VERSION = "CannotDetectClientVersion";
            versionDetectedMatchPrefixes = new java.util.HashMap();
            versionDetectedMatchPrefixes.put(com.obrotro.wi.types.ClientPlatform.WINDOWS, "ClientVersion=");
            versionDetectedMatchPrefixes.put(com.obrotro.wi.types.ClientPlatform.MAC, "ClientVersion=");
            versionDetectedMatchPrefixes.put(com.obrotro.wi.types.ClientPlatform.LINUX, "ClientVersion=");
        }

        public static bool CLIENTS_TRACING_ENABLED;
        public com.obrotro.wi.util.path.TokenizedPath clientsBackupLocation;
        public java.util.Map clients;
        private com.obrotro.wi.config.ClientDeploymentConfiguration clientConfig;
        private java.util.Map clientFilenamesMap;
        private java.util.Set muiFolders;

        /// <summary>
        /// Private resources are scanned before the central folder. The first package registered
        /// for a key is kept, so a private copy takes precedence over the central one.
        /// </summary>
        public ClientManager(com.obrotro.wing.StaticEnvironmentAdaptor envAdaptor, com.obrotro.wi.config.ClientDeploymentConfiguration clientConfig) {
            clients = new java.util.HashMap();
            this.clientConfig = null;
            clientFilenamesMap = null;
            muiFolders = null;
            if (envAdaptor == null) {
                throw new java.lang.IllegalArgumentException("Cannot have null adaptor");
            }

            if (clientConfig == null) {
                throw new java.lang.IllegalArgumentException("Cannot have null config");
            }

            this.envAdaptor = envAdaptor;
            this.clientConfig = clientConfig;
            bundleFactory = envAdaptor.getResourceBundleFactory(RESBUNDLE);
            clientsBackupLocation = getConfigurationValueAsTokenizedPath(KEY_COMMON_CLIENTS,
                Path.DirectorySeparatorChar);
            if (clientConfig.getClientPackageConfigs() != null) {
                prepareToFindClients();
                findClients(com.obrotro.wi.types.ResourceLocation.PRIVATE);
                if (clientsBackupLocation != null) {
                    findClients(com.obrotro.wi.types.ResourceLocation.CENTRAL);
                }
            }
        }

        /// <summary>
        /// Builds lookup tables from the configured packages. The filename map keeps only the last
        /// config for a repeated filename. MUI folders are marked so that their names are not read
        /// as locales.
        /// </summary>
        private void prepareToFindClients() {
            clientFilenamesMap = new java.util.HashMap();
            muiFolders = new java.util.HashSet();
            var clientPackageConfigMap =
            clientConfig.getClientPackageConfigs();
            var clientPackageConfigIterator =
                clientPackageConfigMap.values().iterator();

            while (clientPackageConfigIterator.hasNext()) {
                var currentClientPackageConfig = (com.obrotro.wi.config.client.ClientPackageConfig)clientPackageConfigIterator.next();
                if (currentClientPackageConfig.getFilename() != null) {
                    clientFilenamesMap.put(currentClientPackageConfig.getFilename(), currentClientPackageConfig);
                }

                if (currentClientPackageConfig.isMui() && currentClientPackageConfig.getDirectory() != null) {
                    muiFolders.add(currentClientPackageConfig.getDirectory());
                }
            }
        }

        public override void trace(string message) {
            if (CLIENTS_TRACING_ENABLED) {
                com.obrotro.wi.util.Trace.trace(this, message);
            }
        }

        /// <summary>
        /// MUI packages are looked up without a locale. Other packages fall back in this order: the
        /// full locale, then language plus country, then language alone, then the default locale,
        /// then English. If nothing is found, a package holding only the configured values is
        /// returned instead of null.
        /// </summary>
        public virtual ClientPackage getClientPackage(com.obrotro.wi.types.ClientPlatform platform, java.util.Locale preferredLocale) {
            if (platform == null) {
                throw new java.lang.IllegalArgumentException("Can't find a client with a null platform");
            }

            var packageConfig = clientConfig.getClientPackageConfig(platform);
            ClientPackage package;
            // The MUI check is made before the null-locale check, so MUI platforms accept a null
            // locale.
            if (packageConfig != null && packageConfig.isMui()) {
                package = getClientPackageData(platform, null);
                return package == null ? new ClientPackage(clientConfig, platform) : package;
            }

            if (preferredLocale == null) {
                throw new java.lang.IllegalArgumentException("Can't find a non-mui client with a null locale");
            }

            package = getClientPackageData(platform, preferredLocale);
            if (package == null) {
                var countryLocale = new java.util.Locale(preferredLocale.getLanguage(), preferredLocale.getCountry());
                package = getClientPackageData(platform, countryLocale);
            }

            if (package == null) {
                var languageLocale = new java.util.Locale(preferredLocale.getLanguage(), "");
                package = getClientPackageData(platform, languageLocale);
            }

            if (package == null) {
                package = getClientPackageData(platform, ResourceManager.defaultLocale);
            }

            if (package == null) {
                package = getClientPackageData(platform, java.util.Locale.ENGLISH);
            }

            return package == null ? new ClientPackage(clientConfig, platform) : package;
        }

        private ClientPackage getClientPackageData(com.obrotro.wi.types.ClientPlatform platform, java.util.Locale locale) {
            return (ClientPackage)clients.get(new ClientManager.ClientKey(platform, locale));
        }

        private void findClients(com.obrotro.wi.types.ResourceLocation location) {
            trace("Finding clients in location: " + location);
            var rootPath = new com.obrotro.wi.util.path.TokenizedPath('/');
            // Each top-level directory names a locale, except the MUI folders, which are
            // registered with a null locale.
            foreach (var dirName in getClientDirContents(location, rootPath, ResourceManager.DIRECTORY_FILTER)) {
                java.util.Locale locale = null;
                if (!muiFolders.contains(dirName)) {
                    locale = com.obrotro.wing.util.Locales.fromString(dirName);
                }

                var dirPath = new com.obrotro.wi.util.path.TokenizedPath(rootPath, dirName);
                findClients(location, dirPath, locale);
            }
        }

        /// <summary>
        /// Registers matching files in this directory first, then recurses into subdirectories with
        /// the same locale. Files found nearer the top of the tree therefore claim a key first.
        /// </summary>
        private void findClients(com.obrotro.wi.types.ResourceLocation location, com.obrotro.wi.util.path.TokenizedPath path, java.util.Locale locale) {
            trace("Finding clients in path: " + path + " using locale " +
            locale);
            foreach (var fileName in getClientDirContents(location, path, ResourceManager.FILE_FILTER)) {
                var platform = getPlatformFromFile(fileName, path);
                if (platform != null) {
                    registerClient(location, locale, path, fileName, platform);
                }
                else {
                    trace("Found file " + fileName + "; skipping as it didn't match a configured client package");
                }
            }

            foreach (var dirName in getClientDirContents(location, path, ResourceManager.DIRECTORY_FILTER)) {
                var subPath = new com.obrotro.wi.util.path.TokenizedPath(path, dirName);
                findClients(location, subPath, locale);
            }
        }

        /// <summary>
        /// A file belongs to a platform only if its name matches a configured filename and the
        /// configured directory appears anywhere in its path. This is a substring test, not an
        /// exact path comparison.
        /// </summary>
        private com.obrotro.wi.types.ClientPlatform getPlatformFromFile(string filename, com.obrotro.wi.util.path.TokenizedPath filePath) {
            var fileConfig = (com.obrotro.wi.config.client.ClientPackageConfig)clientFilenamesMap.get(filename);

            if (fileConfig != null) {
                var directory = fileConfig.getDirectory();
                if (com.obrotro.wing.util.Strings.contains(filePath.ToString(), directory)) {
                    var entries = clientConfig.getClientPackageConfigs().entrySet().iterator();
                    while (entries.hasNext()) {
                        var entry = (java.util.Map.Entry)entries.next();
                        var key = (com.obrotro.wi.types.ClientPlatform)entry.getKey();
                        var value = (com.obrotro.wi.config.client.ClientPackageConfig)entry.getValue();
                        if (fileConfig.Equals(value)) {
                            return key;
                        }
                    }
                }
            }

            return null;
        }

        private void registerClient(com.obrotro.wi.types.ResourceLocation location, java.util.Locale locale,
            com.obrotro.wi.util.path.TokenizedPath path, string filename, com.obrotro.wi.types.ClientPlatform platform) {
            trace("Registering client for platform " + platform + "; found at " +
                path + " with file " + filename);

            var key = new ClientManager.ClientKey(platform, locale);
            // The first registration wins, and later duplicates are not scanned at all, which
            // avoids reading their versions.
            if (!clients.containsKey(key)) {
                var version = getVersion(platform, location, path, filename);
                var url = generateClientUrl(location, path, filename);
                var package = new ClientPackage(url, version, clientConfig, platform);
                clients.put(key, package);
            }
        }

        /// <summary>
        /// Builds a URL relative to the current page. Example: a central file at "en/setup.msi"
        /// gives "../Clients_common/en/setup.msi".
        /// </summary>
        private string generateClientUrl(com.obrotro.wi.types.ResourceLocation location,
            com.obrotro.wi.util.path.TokenizedPath path, string filename) {
            var url = "../";
            if (location == com.obrotro.wi.types.ResourceLocation.CENTRAL) {
                url += DIR_COMMON_CLIENTS;
            }
            else {
                var privateDir = envAdaptor.getConfigurationValue(DIR_PRIVATE_CLIENTS_KEY);
                if (privateDir != null) {
                    // One leading slash is removed so the URL does not contain "//". An empty
                    // configured value would throw here.
                    var firstChar = privateDir[0];
                    if (firstChar == '/' || firstChar == '\\') {
                        privateDir = privateDir.Substring(1);
                    }

                    url += privateDir;
                }
                else {
                    throw new java.lang.IllegalStateException("Missing web configuration value: " + DIR_PRIVATE_CLIENTS_KEY);
                }
            }

            url += "/" + path;
            url += "/" + filename;
            return url;
        }

        /// <summary>
        /// Only platforms with a configured match prefix are scanned. Returns null when the version
        /// cannot be found, and logs an error in that case.
        /// </summary>
        private com.obrotro.wi.util.VersionNumber getVersion(com.obrotro.wi.types.ClientPlatform platform, com.obrotro.wi.types.ResourceLocation location,
            com.obrotro.wi.util.path.TokenizedPath path, string packageName) {
            string version = null;
            var matchPrefix = (string)versionDetectedMatchPrefixes.get(platform);

            if (matchPrefix != null) {
                var lowerName = packageName.ToLowerInvariant();
                java.io.InputStream stream = null;
                try {
                    trace("Looking for version of client package file: \"" + packageName + "\"");
                    stream = getStreamFromClientsPath(location, path, packageName);
                    var startTime = java.lang.System.currentTimeMillis();
                    if (lowerName.EndsWith(".msi") || lowerName.EndsWith(".exe")) {
                        version = new BinaryDataScanner().extractVersion(stream, matchPrefix);
                        // If the prefix scan of an installer finds nothing, the file is opened
                        // again and its file version resource is read. The first stream has
                        // already been consumed and cannot be rewound.
                        if (version == null) {
                            var subStartTime = java.lang.System.currentTimeMillis();
                            com.obrotro.wi.util.IOUtilities.close(stream);
                            stream = getStreamFromClientsPath(location, path, packageName);
                            version = new FileVersionInfoScanner().parseProductVersion(stream);
                            var subTime = java.lang.System.currentTimeMillis() - subStartTime;
                            trace("Sub-time for client file version detection: " + version + " (" + subTime + "ms)");
                        }
                    }
                    else if (lowerName.EndsWith(".dmg")) {
                        version = new BinaryDataScanner().extractVersion(stream, matchPrefix);
                    }
                    else if (lowerName.EndsWith(".zip")) {
                        version = new BinaryDataScanner().extractZipVersion(stream, matchPrefix);
                    }

                    var totalTime = java.lang.System.currentTimeMillis() - startTime;
                    trace("Detected client file version: " + version + " (" + totalTime + "ms)");
                }
                catch (java.io.IOException) {
                }
                finally {
                    com.obrotro.wi.util.IOUtilities.close(stream);
                }

                if (version == null) {
                    var message = new com.obrotro.wing.util.LocalizableString(bundleFactory,
                        MSG_DETECT_VERSION, packageName);
                    envAdaptor.getDiagnosticLogger().log(com.obrotro.wing.MessageType.ERROR, message);
                }
            }

            com.obrotro.wi.util.VersionNumber versionNumber = null;
            if (version != null) {
                versionNumber = new com.obrotro.wi.util.VersionNumber(version);
            }

            return versionNumber;
        }

        private java.io.InputStream getStreamFromClientsPath(com.obrotro.wi.types.ResourceLocation location,
            com.obrotro.wi.util.path.TokenizedPath path, string packageName) {
            var filePath = new com.obrotro.wi.util.path.TokenizedPath(path, packageName);
            java.io.InputStream stream;
            if (location == com.obrotro.wi.types.ResourceLocation.PRIVATE) {
                stream = getResourceStream(CLIENTS_RESOURCE_ROOT,
                    new com.obrotro.wi.util.path.TokenizedPath(CLIENTS_SUB_PATH, filePath));
            }
            else {
                stream = new java.io.FileInputStream(
                    new com.obrotro.wi.util.path.TokenizedPath(clientsBackupLocation, filePath)
                        .toString(Path.DirectorySeparatorChar));
            }

            return stream;
        }

        private string[] getClientDirContents(com.obrotro.wi.types.ResourceLocation location,
            com.obrotro.wi.util.path.TokenizedPath dir, ResourceManager.ResourceContentsFilter filter) {
            string[] contents;
            if (location == com.obrotro.wi.types.ResourceLocation.PRIVATE) {
                var privatePath = new com.obrotro.wi.util.path.TokenizedPath(CLIENTS_SUB_PATH, dir);
                contents = getContentsFromEnvAdaptor(CLIENTS_RESOURCE_ROOT, privatePath, filter);
            }
            else if (clientsBackupLocation != null) {
                var centralPath = new com.obrotro.wi.util.path.TokenizedPath(clientsBackupLocation, dir);
                contents = getContentsFromFilesystem(centralPath, filter);
            }
            else {
                contents = new string[0];
            }

            return contents;
        }

        /// <summary>
        /// Hash key for the clients map. Both fields may be null, and a null locale marks a MUI
        /// package.
        /// </summary>
        private class ClientKey {
            private readonly com.obrotro.wi.types.ClientPlatform platform;
            private readonly java.util.Locale locale;

            public ClientKey(com.obrotro.wi.types.ClientPlatform platform,
                java.util.Locale locale) {
                this.platform = platform;
                this.locale = locale;
            }

            public virtual com.obrotro.wi.types.ClientPlatform getPlatform() {
                return platform;
            }

            public virtual java.util.Locale getLocale() {
                return locale;
            }

            public override int GetHashCode() {
                var result = 1;
                // The hash uses the same fields as Equals, so equal keys always land in the same
                // bucket.
                result = 31 * result + (locale != null ? locale.GetHashCode() : 0);
                result = 31 * result + (platform != null ? platform.GetHashCode() : 0);
                return result;
            }

            public override bool Equals(object obj) {
                if (this == obj) {
                    return true;
                }

                if (obj == null) {
                    return false;
                }

                if (!(obj is ClientManager.ClientKey)) {
                    return false;
                }

                var other = (ClientManager.ClientKey)obj;
                if (locale == null) {
                    if (other.locale != null) {
                        return false;
                    }
                }
                else if (!locale.Equals(other.locale)) {
                    return false;
                }

                if (platform == null) {
                    if (other.platform != null) {
                        return false;
                    }
                }
                else if (!platform.Equals(other.platform)) {
                    return false;
                }

                return true;
            }
        }
    }

    public class ClientPackage {
        private readonly string url;
        private readonly com.obrotro.wi.util.VersionNumber version;
        private bool onServer;

        /// <summary>
        /// Used when no package was found on disk. The result is on the server only if the
        /// configuration supplies a URL.
        /// </summary>
        public ClientPackage(com.obrotro.wi.config.ClientDeploymentConfiguration config, com.obrotro.wi.types.ClientPlatform platform) : this(null, null, config, platform) {
        }

        public ClientPackage(string url, com.obrotro.wi.util.VersionNumber discoveredVersion, com.obrotro.wi.config.ClientDeploymentConfiguration config, com.obrotro.wi.types.ClientPlatform platform) {
            if (config == null || platform == null) {
                throw new java.lang.IllegalArgumentException("Must not have null platform or config");
            }

            var packageConfig = config.getClientPackageConfig(platform);
            // A URL or version set in the configuration overrides the one discovered on disk.
            if (packageConfig != null && packageConfig.getUrl() != null) {
                this.url = packageConfig.getUrl();
            }
            else if (!com.obrotro.wing.util.Strings.isEmpty(url)) {
                this.url = url;
            }
            else {
                this.url = null;
            }

            if (packageConfig != null && packageConfig.getVersion() != null) {
                version = packageConfig.getVersion();
            }
            else {
                version = discoveredVersion;
            }

            // Tests the chosen field, so a URL from the configuration counts and an empty
            // discovered one does not.
            onServer = this.url != null;
        }

        public virtual string getUrl() {
            return url;
        }

        public virtual bool isOnServer() {
            return onServer;
        }

        public virtual com.obrotro.wi.util.VersionNumber getVersion() {
            return version;
        }
    }

    public abstract class LanguageManager : ResourceManager {
        public LanguageRegistry langRegistry;
        public static bool LANGUAGE_PACKS_TRACING_ENABLED;
        public abstract void discoverLanguages();

        /// <summary>
        /// Tries the preferred locales in order and returns the first one that can be matched.
        /// Returns null for a null or empty list.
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
        /// Tries the exact locale, then language plus country, then language alone. Example:
        /// en_US_WIN falls back to en_US and then to en. A null locale is passed to the registry
        /// before it is dereferenced.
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
