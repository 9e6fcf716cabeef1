/*
 * Contract for one named connection string and its provider name.
 */
namespace Configuration {
    public interface IConnectionString {
        string Name { get; }

        string ConnectionString { get; }

        string ProviderName { get; }
    }
}
