namespace Configuration.Example {
    using System;

    // A caller's own configuration, as the library leaves to its callers.
    public class ProviderConfiguration : ConfigurationBase<ProviderConfiguration>, IConfiguration {
        private readonly Func<IConfigurationProvider> createProvider;

        public ProviderConfiguration(Func<IConfigurationProvider> createProvider) {
            this.createProvider = createProvider;
        }

        public IConfigurationProvider CreateProvider() {
            return CreateProvider(createProvider());
        }
    }
}
