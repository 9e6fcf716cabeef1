/*
 * Contract for one app setting: a key and its value.
 */
namespace Configuration {
    public interface IAppSetting {
        string Key { get; }

        string Value { get; }
    }
}
