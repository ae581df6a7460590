using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Xunit;

// The HTTP proxy setting is process-wide: no test runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PriroRel.Tests
{
    /// <summary>
    /// Starts the data server stand-in once, on a free loopback port, and points the app's
    /// requests at it through the HTTP proxy setting.
    /// </summary>
    internal static class Server
    {
        private static readonly Lazy<string> Address = new Lazy<string>(() =>
            {
                var app = WeatherServer.Program.Build(new[] {"--urls", "http://127.0.0.1:0"});
                app.StartAsync().GetAwaiter().GetResult();
                return app.Urls.First();
            });

        public static void Use(string address = null)
        {
            WebRequest.DefaultWebProxy = new WebProxy(address ?? Address.Value);
        }

        /// <summary>Starts a request and waits for the event that a proxy raises when it ends.</summary>
        public static async Task<T> Wait<T>(Action<Action<T>> start)
        {
            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            start(done.SetResult);
            return await done.Task.WaitAsync(TimeSpan.FromSeconds(30));
        }
    }
}
