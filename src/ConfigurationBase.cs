/*
 * Supplies a protected CreateProvider helper that returns its argument unchanged.
 */
namespace Configuration {
    public abstract class ConfigurationBase<T> {
        protected IConfigurationProvider CreateProvider(IConfigurationProvider configurationProvider) {
            return configurationProvider;
        }
    }
}
