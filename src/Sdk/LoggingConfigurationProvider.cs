/*
 * Decorates another provider so every lookup result passes through a caller-supplied log action
 * before it is returned; the lookups themselves are forwarded unchanged.
 */
namespace Configuration.Sdk {
    using System;
    
    public class LoggingConfigurationProvider : IConfigurationProvider, IFluentExtension {
        private readonly IConfigurationProvider configurationProvider;
        private readonly Action<IAppSetting> logAppSetting;
        private readonly Action<IConnectionString> logConnectionString;

        public LoggingConfigurationProvider(IConfigurationProvider configurationProvider, Action<IAppSetting> logAppSetting, Action<IConnectionString> logConnectionString) {
            Guard.Against.Null(() => configurationProvider);
            Guard.Against.Null(() => logAppSetting);
            Guard.Against.Null(() => logConnectionString);

            this.configurationProvider = configurationProvider;
            this.logAppSetting = logAppSetting;
            this.logConnectionString = logConnectionString;
        }

        public virtual IAppSetting GetAppSetting(string key) {
            var appSetting = configurationProvider.GetAppSetting(key);
            // The log action also receives null when the wrapped provider finds nothing, and if
            // the action throws, the value is never returned.
            logAppSetting(appSetting);
            return appSetting;
        }

        public virtual IConnectionString GetConnectionString(string name) {
            var connectionString = configurationProvider.GetConnectionString(name);
            // Same order as for app settings: look up, then log, then return, so the log sees
            // exactly what the caller gets.
            logConnectionString(connectionString);
            return connectionString;
        }
    }
}
