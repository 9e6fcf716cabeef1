/*
 * Wraps a provider in a cache, then wraps that cache in a cascading provider that holds only it,
 * and forwards every lookup to the result.
 */
namespace Configuration.Sdk {
    public class PersistingConfigurationProvider : IConfigurationProvider, IFluentExtension {
        private readonly IConfigurationProvider configurationProvider;

        public PersistingConfigurationProvider(IConfigurationProvider configurationProvider) {
            Guard.Against.Null(() => configurationProvider);

            this.configurationProvider = configurationProvider;
            // The cache sits innermost, so the first result for each key or name, null included,
            // is reused for the object's lifetime.
            this.configurationProvider = new CascadingConfigurationProvider(new IConfigurationProvider[] { new CachingConfigurationProvider(this.configurationProvider) });
        }

        public IAppSetting GetAppSetting(string key) {
            return configurationProvider.GetAppSetting(key);
        }

        public IConnectionString GetConnectionString(string name) {
            return configurationProvider.GetConnectionString(name);
        }
    }
}
