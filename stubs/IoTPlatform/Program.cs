// Stand-in for the remote IoT data platform that the provider calls through REST. It keeps every
// tenant's data points, metadata, access-code records and events in memory and serves the routes
// that the provider uses, under /v1/{tenant}/, for one access code given at the start:
//   dotnet IoTPlatform.dll --urls http://127.0.0.1:18080 --access-code CODE
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace IoTPlatform
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
            builder.Logging.ClearProviders();
            WebApplication app = builder.Build();
            var platform = new Platform(app.Configuration["access-code"]);
            app.Run(context => Serve(platform, context));
            app.Run();
        }

        /// <summary>
        /// Answers one request and prints "METHOD /path?query -> status".
        /// </summary>
        private static async Task Serve(Platform platform, HttpContext context)
        {
            HttpRequest request = context.Request;
            var body = new System.IO.MemoryStream();
            await request.Body.CopyToAsync(body);

            Reply reply = platform.Handle(request, body.ToArray());

            context.Response.StatusCode = reply.Status;
            if (reply.Location != null)
            {
                context.Response.Headers.Location = reply.Location;
            }
            if (reply.Body != null)
            {
                context.Response.ContentType = reply.ContentType;
                await context.Response.Body.WriteAsync(reply.Body);
            }
            Console.WriteLine("{0} {1}{2} -> {3}", request.Method, request.Path, request.QueryString, reply.Status);
        }
    }
}
