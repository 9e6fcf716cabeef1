/*
 * Command-line demo: the first argument picks a network or file source, placed ahead of the
 * default provider, and each further argument is looked up both as an app setting and as a
 * connection string.
 */
namespace Configuration.Example {
    using System;
    using System.Linq;

    using Configuration.Sdk;

    public static class Program {
        public static void Main(string[] args) {
            var source = new ProviderConfiguration(() => args[0].StartsWith("http://")
                ? new NetworkConfigurationProvider(new Uri(args[0]))
                : new FileConfigurationProvider(args[0]));
            var own = new ProviderConfiguration(() => new DefaultConfigurationProvider());
            var provider = new CombinedConfiguration(source, own).CreateProvider();

            foreach (var name in args.Skip(1)) {
                // A null result prints "missing" instead of throwing.
                Console.WriteLine($"{name}: app setting {provider.GetAppSetting(name)?.Value ?? "missing"}; "
                    + $"connection string {provider.GetConnectionString(name)?.ConnectionString ?? "missing"}");
            }
        }
    }
}
