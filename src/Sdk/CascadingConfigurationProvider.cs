/*
 * Asks its providers in the order given and returns the first non-null app setting or connection
 * string, or null when none has one.
 */
namespace Configuration.Sdk {
    using System.Collections.Generic;
    using System.Linq;

    public class CascadingConfigurationProvider : IConfigurationProvider, IFluentExtension {
        private readonly IConfigurationProvider[] configurationProviders;

        public CascadingConfigurationProvider(IEnumerable<IConfigurationProvider> configurationProviders) {
            Guard.Against.Null(() => configurationProviders);

            // Taken once here, so a lazy sequence builds its providers once and not per lookup.
            this.configurationProviders = configurationProviders.ToArray();
        }

        public IAppSetting GetAppSetting(string key) {
            // Select is lazy, so FirstOrDefault stops at the first hit: with providers knowing "a"
            // and "a","b", "a" comes from the first, and the second is never asked.
            return configurationProviders.Select(provider => provider.GetAppSetting(key)).FirstOrDefault(appSetting => appSetting != null);
        }

        public IConnectionString GetConnectionString(string name) {
            return configurationProviders.Select(provider => provider.GetConnectionString(name)).FirstOrDefault(connectionString => connectionString != null);
        }
    }
}
