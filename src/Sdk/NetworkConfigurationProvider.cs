/*
 * Downloads a configuration file from a URI to a temporary file and reads settings through a
 * FileConfigurationProvider built on it; every lookup is forwarded to that provider.
 */
namespace Configuration.Sdk {
    using System;
    using System.IO;
    using System.Net;

    public class NetworkConfigurationProvider : IConfigurationProvider, IFluentExtension {
        private readonly IConfigurationProvider configurationProvider;

        public NetworkConfigurationProvider(Uri configurationUri) {
            // The download happens once, in the constructor; later lookups read only the download
            // and never see remote changes.
            var tmp = Path.GetTempFileName();

            // The finally deletes the temporary file whether the download or the provider
            // construction succeeds or throws; any exception still reaches the caller.
            try {
                using (var wc = new WebClient()) {
                    wc.DownloadFile(configurationUri, tmp);
                }

                configurationProvider = new FileConfigurationProvider(tmp);
            } finally {
                File.Delete(tmp);
            }
        }

        public virtual IAppSetting GetAppSetting(string key) {
            return configurationProvider.GetAppSetting(key);
        }

        public virtual IConnectionString GetConnectionString(string name) {
            return configurationProvider.GetConnectionString(name);
        }
    }
}
