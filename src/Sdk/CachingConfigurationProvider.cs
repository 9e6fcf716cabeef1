/*
 * Memoizes app settings and connection strings from a wrapped provider in two thread-safe
 * dictionaries, so each key or name is looked up in the wrapped provider once and later calls
 * return the stored result.
 */
namespace Configuration.Sdk {
    using System.Collections.Concurrent;

    public class CachingConfigurationProvider : IConfigurationProvider, IFluentExtension {
        private readonly IConfigurationProvider configurationProvider;
        private readonly ConcurrentDictionary<string, IConnectionString> connectionStrings = new ConcurrentDictionary<string, IConnectionString>();
        private readonly ConcurrentDictionary<string, IAppSetting> appSettings = new ConcurrentDictionary<string, IAppSetting>();
        
        public CachingConfigurationProvider(IConfigurationProvider configurationProvider) {
            Guard.Against.Null(() => configurationProvider);

            this.configurationProvider = configurationProvider;
        }

        public IAppSetting GetAppSetting(string key) {
            IAppSetting appSetting;
            // A null result is cached too, so a missing key stays missing; if two threads miss at
            // once, both query the wrapped provider, TryAdd keeps the first value, and each caller
            // still returns its own.
            if (!appSettings.TryGetValue(key, out appSetting)) {
                appSetting = configurationProvider.GetAppSetting(key);
                appSettings.TryAdd(key, appSetting);
            }

            return appSetting;
        }

        public IConnectionString GetConnectionString(string name) {
            IConnectionString connectionString;
            if (!connectionStrings.TryGetValue(name, out connectionString)) {
                connectionString = configurationProvider.GetConnectionString(name);
                connectionStrings.TryAdd(name, connectionString);
            }

            return connectionString;
        }
    }
}
