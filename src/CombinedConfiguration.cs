/*
 * Builds one provider from several configurations by wrapping each configuration's provider, in
 * argument order, in a cascading provider that the base class then finishes.
 */
namespace Configuration {
    using System.Linq;

    using Configuration.Sdk;

    public class CombinedConfiguration : ConfigurationBase<CombinedConfiguration>, IConfiguration, IFluentExtension {
        private readonly IConfiguration[] configurations;

        public CombinedConfiguration(params IConfiguration[] configurations) {
            Guard.Against.Null(() => configurations);
            this.configurations = configurations;
        }

        public IConfigurationProvider CreateProvider() {
            // Select is deferred, so each configuration's CreateProvider runs only when the
            // sequence is enumerated.
            var providers = configurations.Select(configuration => configuration.CreateProvider());
            var provider = new CascadingConfigurationProvider(providers);
            return CreateProvider(provider);
        }
    }
}
