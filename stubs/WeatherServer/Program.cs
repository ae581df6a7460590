// A small working stand-in of the aviation weather data server (dataserver1_4, its httpparam
// endpoint in XML form), serving the made-up data under data/. The app keeps its URL
// (http://weather.aero/dataserver1_4/httpparam?...); a run points the HTTP proxy setting at this
// server, which answers such proxy-form requests by their path and query.
using System;
using System.IO;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace WeatherServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Build(args).Run();
        }

        /// <summary>
        /// Builds the server without starting it; it listens where --urls says.
        /// </summary>
        public static WebApplication Build(string[] args)
        {
            var app = WebApplication.CreateBuilder(args).Build();
            var data = new WeatherData(Path.Combine(AppContext.BaseDirectory, "data"));
            app.MapGet("/dataserver1_4/httpparam",
                       (HttpRequest request) => Results.Content(data.Answer(request.Query), "text/xml"));
            return app;
        }
    }
}
