/*
 * Opens the .config file at a path once, during construction, through System.Configuration, and
 * answers lookups from it; an absent entry yields null, and a present one is copied into a
 * DefaultAppSetting or DefaultConnectionString.
 */
namespace Configuration.Sdk {
    using System.Configuration;

    public class FileConfigurationProvider : IConfigurationProvider, IFluentExtension {
        private readonly System.Configuration.Configuration configuration;

        public FileConfigurationProvider(string path) {
            Guard.Against.Null(() => path);

            // ConfigurationUserLevel.None maps only this one file, with no per-user roaming or
            // local files.
            configuration = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = path }, ConfigurationUserLevel.None);
        }

        public virtual IAppSetting GetAppSetting(string key) {
            var appSetting = configuration.AppSettings.Settings[key];
            // The key passed in is reused as the result's Key.
            return appSetting == null ? null : new DefaultAppSetting(key, appSetting.Value);
        }

        public virtual IConnectionString GetConnectionString(string name) {
            var connectionString = configuration.ConnectionStrings.ConnectionStrings[name];
            return connectionString == null
                ? null
                : new DefaultConnectionString(connectionString.Name, connectionString.ConnectionString, connectionString.ProviderName);
        }
    }
}
