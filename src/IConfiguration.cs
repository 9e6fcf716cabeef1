/*
 * Contract for a configuration that builds the provider lookups use.
 */
namespace Configuration {
    public interface IConfiguration {
        IConfigurationProvider CreateProvider();
    }
}
