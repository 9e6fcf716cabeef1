/*
 * xUnit tests that check the providers through the shared contract. File, default and network
 * providers must read entry "a" and return null for "b". Cascading, combined, caching, logging and
 * persisting providers are checked against FakeConfiguration, which counts how often it is created
 * and asked.
 */
namespace Configuration.Tests {
    using System;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Threading.Tasks;

    using Configuration.Sdk;
    using Xunit;

    public class ConfigurationTests {
        [Fact]
        public void DefaultProviderReadsTheProgramsConfigFile() {
            // Relies on the test host's own config file mapping "a" to "app" in both sections.
            AssertReads(new DefaultConfigurationProvider(), "app");
        }

        [Fact]
        public void FileProviderReadsTheFileAtThePath() {
            var path = Path.GetTempFileName();
            // GetTempFileName creates an empty file; this overwrites it with a config whose every
            // value is "file".
            File.WriteAllText(path, ConfigFile("file"));

            AssertReads(new FileConfigurationProvider(path), "file");
        }

        [Fact]
        public void NetworkProviderReadsTheDownloadedFileAndThrowsWhenTheDownloadFails() {
            // Port 0 lets the operating system choose a free port, which is read back and released
            // so HttpListener can take it.
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            var root = $"http://127.0.0.1:{((IPEndPoint)port.LocalEndpoint).Port}/";
            port.Stop();
            using (var listener = new HttpListener()) {
                listener.Prefixes.Add(root);
                listener.Start();
                // Serves requests until the process ends; only /a.config gets status 200, and any
                // other path gets 404 with the same body.
                Task.Run(() => {
                    while (true) {
                        var context = listener.GetContext();
                        context.Response.StatusCode = context.Request.Url.AbsolutePath == "/a.config" ? 200 : 404;
                        context.Response.Close(System.Text.Encoding.UTF8.GetBytes(ConfigFile("remote")), false);
                    }
                });

                AssertReads(new NetworkConfigurationProvider(new Uri(root + "a.config")), "remote");
                // The throw is expected from the constructor, so a failed download must surface
                // when the provider is built, not at lookup.
                Assert.Throws<WebException>(() => new NetworkConfigurationProvider(new Uri(root + "b.config")));
            }
        }

        [Fact]
        public void CascadingProviderAnswersFromTheFirstProviderThatHasTheValue() {
            var provider = new CascadingConfigurationProvider(new[] { new FakeConfiguration("first", "a"), new FakeConfiguration("second", "a", "b") });

            // Both providers know "a", so the first answers; "b" falls through to the second
            // because the first returns null, and "c" finds nobody.
            Assert.Equal("first", provider.GetAppSetting("a").Value);
            Assert.Equal("second", provider.GetConnectionString("b").ConnectionString);
            Assert.Null(provider.GetAppSetting("c"));
        }

        [Fact]
        public void CombinedConfigurationCascadesAndCreatesEachProviderOncePerCall() {
            var first = new FakeConfiguration("first", "a");
            var second = new FakeConfiguration("second", "a", "b");
            var provider = new CombinedConfiguration(first, second).CreateProvider();

            Assert.Equal("first", provider.GetAppSetting("a").Value);
            Assert.Equal("second", provider.GetConnectionString("b").ConnectionString);
            // Two lookups, yet only one CreateProvider call on each configuration.
            Assert.Equal(new[] { 1, 1 }, new[] { first.Created, second.Created });
            // With no configurations the combined provider still answers, with null.
            Assert.Null(new CombinedConfiguration().CreateProvider().GetAppSetting("a"));
            Assert.Equal("configurations", Assert.Throws<ArgumentNullException>(() => new CombinedConfiguration(null)).ParamName);
        }

        [Fact]
        public void CachingProviderAsksItsInnerProviderOncePerKeyAndName() {
            var inner = new FakeConfiguration("inner", "a");
            var provider = new CachingConfigurationProvider(inner);

            for (var i = 0; i < 2; i++) {
                Assert.Equal("inner", provider.GetAppSetting("a").Value);
                Assert.Null(provider.GetConnectionString("b"));
            }
            // Four lookups over two rounds reach the inner provider only twice, so the null answer
            // for "b" is cached as well as the hit for "a".
            Assert.Equal(2, inner.Lookups);
        }

        [Fact]
        public void LoggingProviderHandsEachResultToItsCallbacks() {
            // The "unset" markers tell a callback that never ran apart from one that received
            // null.
            var logged = new object[] { "unset", "unset" };
            var provider = new LoggingConfigurationProvider(new FakeConfiguration("inner", "a"), value => logged[0] = value, value => logged[1] = value);

            Assert.Same(provider.GetAppSetting("a"), logged[0]);
            Assert.NotNull(logged[0]);
            Assert.Null(provider.GetConnectionString("b"));
            Assert.Null(logged[1]);
            // Wraps the first logging provider; an exception thrown by a callback must reach the
            // caller of GetAppSetting.
            var failing = new LoggingConfigurationProvider(provider, _ => throw new TimeoutException(), _ => { });
            Assert.Throws<TimeoutException>(() => failing.GetAppSetting("a"));
        }

        [Fact]
        public void PersistingProviderAnswersAsItsInnerProviderOncePerKey() {
            var inner = new FakeConfiguration("inner", "a");
            var provider = new PersistingConfigurationProvider(inner);

            Assert.Equal("inner", provider.GetAppSetting("a").Value);
            Assert.Equal("inner", provider.GetAppSetting("a").Value);
            Assert.Null(provider.GetConnectionString("b"));
            // Three lookups but only two inner calls: the repeated key "a" is answered without
            // asking the inner provider again.
            Assert.Equal(2, inner.Lookups);
        }

        [Fact]
        public void NullConstructorArgumentsThrowNamingTheArgument() {
            var inner = new FakeConfiguration("inner");

            // Each check expects the exception to name the exact constructor parameter that was
            // null.
            Assert.Equal("configurationProvider", Assert.Throws<ArgumentNullException>(() => new PersistingConfigurationProvider(null)).ParamName);
            Assert.Equal("logAppSetting", Assert.Throws<ArgumentNullException>(() => new LoggingConfigurationProvider(inner, null, _ => { })).ParamName);
            Assert.Equal("logConnectionString", Assert.Throws<ArgumentNullException>(() => new LoggingConfigurationProvider(inner, _ => { }, null)).ParamName);
        }

        private static string ConfigFile(string value) {
            // Single-quoted attributes avoid escaping inside the C# string; entry "a" appears in
            // both sections, with value as setting, connection string and provider name.
            return $"<configuration><appSettings><add key='a' value='{value}' /></appSettings><connectionStrings><add name='a' connectionString='{value}' providerName='{value}' /></connectionStrings></configuration>";
        }

        private static void AssertReads(IConfigurationProvider provider, string value) {
            var appSetting = provider.GetAppSetting("a");
            var connectionString = provider.GetConnectionString("a");

            // One array comparison covers the key, value, name, connection string and provider
            // name of entry "a".
            Assert.Equal(new[] { "a", value, "a", value, value }, new[] { appSetting.Key, appSetting.Value, connectionString.Name, connectionString.ConnectionString, connectionString.ProviderName });
            Assert.Null(provider.GetAppSetting("b"));
            Assert.Null(provider.GetConnectionString("b"));
        }

        // Its own provider: answers its keys with its value and counts what it is asked.
        private class FakeConfiguration : ConfigurationBase<FakeConfiguration>, IConfiguration, IConfigurationProvider {
            private readonly string value;
            /// <summary>
            /// One key list serves both lookups, so a listed key yields both an app setting and a
            /// connection string.
            /// </summary>
            private readonly string[] keys;

            public FakeConfiguration(string value, params string[] keys) {
                this.value = value;
                this.keys = keys;
            }

            public int Created { get; private set; }

            /// <summary>
            /// Counts app-setting and connection-string lookups together, hits and misses alike.
            /// </summary>
            public int Lookups { get; private set; }

            public IConfigurationProvider CreateProvider() {
                Created++;
                // The fake is its own provider, passed back unchanged through the base helper.
                return CreateProvider(this);
            }

            public IAppSetting GetAppSetting(string key) {
                Lookups++;
                return Array.IndexOf(keys, key) < 0 ? null : new DefaultAppSetting(key, value);
            }

            public IConnectionString GetConnectionString(string name) {
                Lookups++;
                return Array.IndexOf(keys, name) < 0 ? null : new DefaultConnectionString(name, value, value);
            }
        }
    }
}
