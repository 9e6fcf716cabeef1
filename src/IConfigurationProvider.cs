/*
 * Lookup contract; file and cascading providers return null on no match.
 */
namespace Configuration {
    public interface IConfigurationProvider {
        IAppSetting GetAppSetting(string key);

        IConnectionString GetConnectionString(string name);
    }
}
