/*
 * Scans deployed client installer packages and indexes them by platform and locale, so a caller
 * can pick a download for a user. The constructor builds filename and folder lookups from the
 * deployment configuration. It then walks the private resource tree and, when a common clients
 * directory is configured, the central filesystem tree. Each recognised file becomes a
 * ClientPackage with a relative URL and a version read from the file's bytes. getClientPackage
 * falls back from narrower to broader locales, and ClientPackage lets configured URL and version
 * override what the scan discovered.
 */
using System;
using System.IO;

namespace com.obrotro.wi.localization {
    public class ClientManager : ResourceManager {
        public static string RESBUNDLE;
        private const string DIR_COMMON_CLIENTS = "Clients_common";
        private const string DIR_PRIVATE_CLIENTS_KEY = "RESOURCE-ROOT:MPSClients";
        private static string CLIENTS_RESOURCE_ROOT;
        private static com.obrotro.wi.util.path.TokenizedPath CLIENTS_SUB_PATH;
        private static string KEY_COMMON_CLIENTS;
        private static string MSG_DETECT_VERSION;

        /// <summary>
        /// Maps each platform to the text marker that precedes a version string inside a package's
        /// bytes. A platform without an entry gets no version detection in getVersion and no error
        /// log.
        /// </summary>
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

        /// <summary>
        /// Static, so it gates trace output for every ClientManager instance at once.
        /// </summary>
        public static bool CLIENTS_TRACING_ENABLED;
        public com.obrotro.wi.util.path.TokenizedPath clientsBackupLocation;
        /// <summary>
        /// Keyed by ClientKey, platform plus locale. The locale is null for packages found under
        /// MUI folders. Filled during construction by registerClient and read by
        /// getClientPackageData.
        /// </summary>
        public java.util.Map clients;
        private com.obrotro.wi.config.ClientDeploymentConfiguration clientConfig;
        /// <summary>
        /// Maps a configured package filename to its config, so getPlatformFromFile recognises a
        /// file by exact name. If two configs share a filename, only the one iterated last stays.
        /// </summary>
        private java.util.Map clientFilenamesMap;
        /// <summary>
        /// Directory names of MUI package configs. A top-level folder with one of these names is
        /// scanned with a null locale instead of being parsed as a locale.
        /// </summary>
        private java.util.Set muiFolders;

        /// <summary>
        /// Both arguments are required. Scanning happens only when the configuration has package
        /// configs. Otherwise clients stays empty and every lookup returns a package built from
        /// configuration alone.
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
            // Must be set before scanning, because getVersion uses it to build its error message
            // when detection fails.
            bundleFactory = envAdaptor.getResourceBundleFactory(RESBUNDLE);
            // When this comes back null, the central scan below is skipped, and
            // getClientDirContents returns nothing for CENTRAL.
            clientsBackupLocation = getConfigurationValueAsTokenizedPath(KEY_COMMON_CLIENTS,
                Path.DirectorySeparatorChar);
            if (clientConfig.getClientPackageConfigs() != null) {
                // Must run before findClients, which reads muiFolders and clientFilenamesMap.
                prepareToFindClients();
                // Private goes first. registerClient ignores a key already present, so a private
                // package shadows a central one for the same platform and locale.
                findClients(com.obrotro.wi.types.ResourceLocation.PRIVATE);
                if (clientsBackupLocation != null) {
                    findClients(com.obrotro.wi.types.ResourceLocation.CENTRAL);
                }
            }
        }

        /// <summary>
        /// Rebuilds both lookups from scratch on each call. A config with a null filename can never
        /// be matched to a file. Only MUI configs that have a directory mark a folder as
        /// locale-free.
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
        /// Never returns null: when nothing matches, it returns a package built from configuration
        /// alone. For a MUI platform the locale is ignored and may be null. Otherwise it tries the
        /// exact locale, then language plus country, then language only, then the default locale,
        /// then English. Example: fr_CA with a variant tries the full locale, fr_CA, fr,
        /// defaultLocale, en.
        /// </summary>
        public virtual ClientPackage getClientPackage(com.obrotro.wi.types.ClientPlatform platform, java.util.Locale preferredLocale) {
            if (platform == null) {
                throw new java.lang.IllegalArgumentException("Can't find a client with a null platform");
            }

            var packageConfig = clientConfig.getClientPackageConfig(platform);
            ClientPackage package;
            // MUI packages are registered under a null locale by findClients, so the lookup passes
            // null here.
            if (packageConfig != null && packageConfig.isMui()) {
                package = getClientPackageData(platform, null);
                return package == null ? new ClientPackage(clientConfig, platform) : package;
            }

            if (preferredLocale == null) {
                throw new java.lang.IllegalArgumentException("Can't find a non-mui client with a null locale");
            }

            package = getClientPackageData(platform, preferredLocale);
            if (package == null) {
                // Rebuilding from language and country drops any variant, so a variant locale can
                // still match a key registered for language and country.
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

        /// <summary>
        /// ClientKey compares platform and locale by value, so a freshly built key finds the stored
        /// entry.
        /// </summary>
        private ClientPackage getClientPackageData(com.obrotro.wi.types.ClientPlatform platform, java.util.Locale locale) {
            return (ClientPackage)clients.get(new ClientManager.ClientKey(platform, locale));
        }

        /// <summary>
        /// Only top-level folders set the locale. A name listed in muiFolders gets null, and any
        /// other name is parsed by Locales.fromString. That locale is then passed unchanged to
        /// every file and subfolder below. Files lying directly in the root are not scanned, since
        /// this loop lists only directories.
        /// </summary>
        private void findClients(com.obrotro.wi.types.ResourceLocation location) {
            trace("Finding clients in location: " + location);
            var rootPath = new com.obrotro.wi.util.path.TokenizedPath('/');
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
        /// Registers the files in the current folder before visiting its subfolders. Within one
        /// location, a file therefore wins a duplicate key over files in its own subfolders.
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
        /// A file counts only when its name exactly matches a configured filename and
        /// Strings.contains finds the configured directory within the path's text. The platform
        /// returned is then the first map key, in iteration order, whose config equals the matched
        /// one. Otherwise the result is null.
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

            // On a duplicate key the first package keeps its URL and version. The later file is
            // not read for a version and no URL is built for it.
            var key = new ClientManager.ClientKey(platform, locale);
            if (!clients.containsKey(key)) {
                var version = getVersion(platform, location, path, filename);
                var url = generateClientUrl(location, path, filename);
                var package = new ClientPackage(url, version, clientConfig, platform);
                clients.put(key, package);
            }
        }

        /// <summary>
        /// Builds a URL one level up from the page. Example, if the path prints as fr/win and the
        /// file is setup.msi: CENTRAL gives ../Clients_common/fr/win/setup.msi. PRIVATE with the
        /// configured value /ResourceFiles/MPSClients gives
        /// ../ResourceFiles/MPSClients/fr/win/setup.msi, with one leading slash or backslash
        /// stripped. Only PRIVATE needs the configuration value, and it throws
        /// IllegalStateException without it.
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
        /// Returns null when the platform has no marker, when the extension is not .msi, .exe, .dmg
        /// or .zip, or when no scan finds a version. For .msi and .exe, a failed marker scan is
        /// followed by FileVersionInfoScanner reading the file again on a new stream. An
        /// IOException ends detection with whatever was found before it.
        /// </summary>
        private com.obrotro.wi.util.VersionNumber getVersion(com.obrotro.wi.types.ClientPlatform platform, com.obrotro.wi.types.ResourceLocation location,
            com.obrotro.wi.util.path.TokenizedPath path, string packageName) {
            string version = null;
            var matchPrefix = (string)versionDetectedMatchPrefixes.get(platform);

            if (matchPrefix != null) {
                // This lowercase copy makes the extension checks case-insensitive. The original
                // name is still used to open the file.
                var lowerName = packageName.ToLowerInvariant();
                java.io.InputStream stream = null;
                try {
                    trace("Looking for version of client package file: \"" + packageName + "\"");
                    stream = getStreamFromClientsPath(location, path, packageName);
                    var startTime = java.lang.System.currentTimeMillis();
                    if (lowerName.EndsWith(".msi") || lowerName.EndsWith(".exe")) {
                        version = new BinaryDataScanner().extractVersion(stream, matchPrefix);
                        if (version == null) {
                            var subStartTime = java.lang.System.currentTimeMillis();
                            // Closes the first stream before reopening the file. The finally block
                            // then closes whichever stream is current.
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

                // Also reached after an IOException, and when a platform with a marker has an
                // unrecognised extension.
                if (version == null) {
                    var message = new com.obrotro.wing.util.LocalizableString(bundleFactory,
                        MSG_DETECT_VERSION, packageName);
                    envAdaptor.getDiagnosticLogger().log(com.obrotro.wing.MessageType.ERROR, message);
                }
            }

            // A null version yields a null VersionNumber. ClientPackage then falls back to the
            // configured version, if there is one.
            com.obrotro.wi.util.VersionNumber versionNumber = null;
            if (version != null) {
                versionNumber = new com.obrotro.wi.util.VersionNumber(version);
            }

            return versionNumber;
        }

        /// <summary>
        /// PRIVATE files are read through the resource root ResourceFiles under the sub-path
        /// ResourceFiles/MPSClients. CENTRAL files are opened from disk under
        /// clientsBackupLocation, joined with the platform's directory separator. A missing central
        /// file raises FileNotFoundException, which is an IOException that getVersion catches.
        /// </summary>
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

        /// <summary>
        /// Lists the same two roots that getStreamFromClientsPath reads, and the filter selects
        /// folders or files. CENTRAL with no configured backup location yields an empty array, so
        /// scans there find nothing.
        /// </summary>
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
        /// Value key for clients. Either field may be null, and two nulls compare equal.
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

            /// <summary>
            /// Equal keys hash alike. Example: with both fields null, the result goes 1, then
            /// 31*1+0 = 31, then 31*31+0 = 961.
            /// </summary>
            public override int GetHashCode() {
                var result = 1;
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

    /// <summary>
    /// Configuration takes precedence over discovery. A configured URL replaces the scanned one,
    /// and a configured version replaces the detected one. An empty discovered URL is treated as
    /// absent.
    /// </summary>
    public class ClientPackage {
        private readonly string url;
        private readonly com.obrotro.wi.util.VersionNumber version;
        private bool onServer;

        /// <summary>
        /// Used when no scanned package matches. The result then carries only the configured URL
        /// and version, or nulls for either one that is not configured.
        /// </summary>
        public ClientPackage(com.obrotro.wi.config.ClientDeploymentConfiguration config, com.obrotro.wi.types.ClientPlatform platform) : this(null, null, config, platform) {
        }

        public ClientPackage(string url, com.obrotro.wi.util.VersionNumber discoveredVersion, com.obrotro.wi.config.ClientDeploymentConfiguration config, com.obrotro.wi.types.ClientPlatform platform) {
            if (config == null || platform == null) {
                throw new java.lang.IllegalArgumentException("Must not have null platform or config");
            }

            // The config may be missing for this platform. In that case both fields come from the
            // arguments alone.
            var packageConfig = config.getClientPackageConfig(platform);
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
}
