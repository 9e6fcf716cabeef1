/*
 * Reads app settings and connection strings through ConfigurationManager and wraps each entry it
 * finds in a Default object.
 */
namespace Configuration.Sdk {
    using System.Configuration;

    public class DefaultConfigurationProvider : IConfigurationProvider, IFluentExtension {
        public virtual IAppSetting GetAppSetting(string key) {
            var appSetting = ConfigurationManager.AppSettings[key];
            // A missing key yields null rather than a setting holding a null value, so callers
            // must check for null.
            return appSetting == null ? null : new DefaultAppSetting(key, appSetting);
        }

        public virtual IConnectionString GetConnectionString(string name) {
            var connectionString = ConfigurationManager.ConnectionStrings[name];
            return connectionString == null
                ? null
                : new DefaultConnectionString(connectionString.Name, connectionString.ConnectionString, connectionString.ProviderName);
        }
    }
}
