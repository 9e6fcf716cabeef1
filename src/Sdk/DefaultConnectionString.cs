/*
 * Immutable holder for a connection string's name, text and provider name, set once by the
 * constructor, with nulls stored as given.
 */
namespace Configuration.Sdk {
    public class DefaultConnectionString : IConnectionString {
        public DefaultConnectionString(string name, string connectionString, string providerName) {
            Name = name;
            ConnectionString = connectionString;
            ProviderName = providerName;
        }

        public string Name { get; }

        public string ConnectionString { get; }

        public string ProviderName { get; }
    }
}
