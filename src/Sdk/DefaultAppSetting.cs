/*
 * Immutable key and value pair, set once by the constructor, nulls stored as given.
 */
namespace Configuration.Sdk {
    public class DefaultAppSetting : IAppSetting {
        public DefaultAppSetting(string key, string value) {
            Key = key;
            Value = value;
        }

        public string Key { get; }

        public string Value { get; }
    }
}
