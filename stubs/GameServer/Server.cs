// Stand-in for the game's backend server: builds the web application that Program runs and that
// tests start in-process. Every request is counted in GameState.Log (GET /__log shows it).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace GameServer
{
    public static class Server
    {
        public const string DefaultUrl = "http://127.0.0.1:5080";
        const string UserItemKey = "GameServer.User";

        /// <summary>
        /// The application bound to url (port 0 picks a free port; app.Urls tells it once
        /// started). dataPath defaults to the data.json beside the assembly.
        /// </summary>
        public static WebApplication Build(string url, string dataPath = null)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions
            {
                ContentRootPath = AppContext.BaseDirectory,
                // No file watchers: the tests start a server each, and watchers use up the machine's inotify instances.
                Args = new[] { "--hostBuilder:reloadConfigOnChange=false" }
            });
            builder.WebHost.UseUrls(url);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var state = GameState.Load(dataPath ?? Path.Combine(AppContext.BaseDirectory, "data.json"));
            builder.Services.AddSingleton(state);

            var app = builder.Build();
            app.Use(async (context, next) =>
            {
                if (context.Request.Path != "/__log")
                {
                    state.Log.Add(context.Request.Method, context.Request.Path.Value);
                }
                await next();
            });
            app.Use(async (context, next) =>
            {
                if (!CheckToken(context, state))
                {
                    await Reply.Write(context, Reply.ErrorEnvelope(Codes.InvalidToken, "Invalid token"));
                    return;
                }
                await next();
            });

            app.MapGet("/__log", () => Results.Json(new { counts = state.Log.Counts(), entries = state.Log.Entries() }));
            app.MapGet("/images/{**path}", () => Results.Bytes(Reply.BlankPng, "image/png"));
            AccountEndpoints.Map(app, state);
            SignInEndpoints.Map(app, state);
            CatalogEndpoints.Map(app, state);
            ShopEndpoints.Map(app, state);
            MapEndpoints.Map(app, state);
            SettingsEndpoints.Map(app, state);
            InboxEndpoints.Map(app, state);
            ProgressEndpoints.Map(app, state);
            StoreBuildingEndpoints.Map(app, state);
            DomainEndpoints.Map(app, state);
            NewsletterEndpoints.Map(app, state);
            AnalyticsEndpoints.Map(app, state);
            WalletEndpoints.Map(app, state);
            SocialEndpoints.Map(app, state);
            app.MapFallback((HttpContext context) =>
            {
                Console.Error.WriteLine("GameServer: no handler for " + context.Request.Method + " " + context.Request.Path + context.Request.QueryString);
                return Results.NotFound();
            });
            return app;
        }

        public static GameState State(WebApplication app)
        {
            return app.Services.GetRequiredService<GameState>();
        }

        /// <summary>The user whose token the request carried, or null.</summary>
        public static User CurrentUser(HttpContext context)
        {
            return context.Items.TryGetValue(UserItemKey, out object user) ? (User)user : null;
        }

        /// <summary>
        /// A game API request that carries an Authorization header must carry a known token.
        /// Outside-service paths keep their own tokens.
        /// </summary>
        static bool CheckToken(HttpContext context, GameState state)
        {
            string authorization = context.Request.Headers.Authorization;
            if (!context.Request.Path.StartsWithSegments("/api") || authorization == null)
            {
                return true;
            }
            string token = authorization.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase)
                ? authorization.Substring("Bearer ".Length).Trim()
                : authorization.Trim();
            User user;
            lock (state.Gate)
            {
                user = state.FindUserByToken(token);
            }
            if (user == null)
            {
                return false;
            }
            context.Items[UserItemKey] = user;
            return true;
        }
    }

    /// <summary>Error codes the game checks or shows (its service-messages refbook names them).</summary>
    public static class Codes
    {
        public const int MissingField = 2000;
        public const int InvalidToken = 2001;
        public const int WrongLogin = 2002;
        public const int EmailTaken = 2006;
        public const int UnknownEmail = 2007;
        public const int InvalidSocialToken = 2008;
    }

    /// <summary>
    /// The envelope the game's BaseResponse reads, always with HTTP 200: {"status":"ok","data":..}
    /// or {"status":"error","error":{"code","message"},"error_description"}.
    /// </summary>
    public static class Reply
    {
        public const string StatusOk = "ok";
        public const string StatusError = "error";
        /// <summary>Written in data.json where the server's own address belongs (image URLs).</summary>
        public const string ServerPlaceholder = "{server}";

        public static readonly byte[] BlankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

        static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public static IResult Ok(JsonObject data)
        {
            if (!data.ContainsKey("code"))
            {
                data["code"] = 200;
            }
            if (!data.ContainsKey("message"))
            {
                data["message"] = "OK";
            }
            return Json(new JsonObject { ["status"] = StatusOk, ["data"] = data });
        }

        public static IResult Error(int code, string message)
        {
            return Json(ErrorEnvelope(code, message));
        }

        public static JsonObject ErrorEnvelope(int code, string message)
        {
            return new JsonObject
            {
                ["status"] = StatusError,
                ["error"] = new JsonObject { ["code"] = code, ["message"] = message },
                ["error_description"] = message
            };
        }

        public static IResult Json(JsonNode node)
        {
            return Results.Text(node.ToJsonString(JsonOptions), "application/json; charset=utf-8");
        }

        public static Task Write(HttpContext context, JsonNode node)
        {
            context.Response.StatusCode = 200;
            context.Response.ContentType = "application/json; charset=utf-8";
            return context.Response.WriteAsync(node.ToJsonString(JsonOptions));
        }

        /// <summary>A copy of node with the placeholder replaced by the address the request came to.</summary>
        public static JsonNode WithServer(JsonNode node, HttpRequest request)
        {
            if (node == null)
            {
                return null;
            }
            string server = request.Scheme + "://" + request.Host;
            return JsonNode.Parse(node.ToJsonString().Replace(ServerPlaceholder, server));
        }

        /// <summary>
        /// The body as an object: JSON bytes (whatever the Content-Type says, since the game's
        /// WWW posts leave it unset), or a url-encoded or multipart form as string fields.
        /// </summary>
        public static async Task<JsonObject> ReadBody(HttpRequest request)
        {
            var body = new JsonObject();
            if (request.HasFormContentType && request.ContentType.StartsWith("multipart/", StringComparison.OrdinalIgnoreCase))
            {
                var form = await request.ReadFormAsync();
                foreach (var field in form)
                {
                    body[field.Key] = field.Value.ToString();
                }
                return body;
            }
            string text;
            using (var reader = new StreamReader(request.Body, Encoding.UTF8))
            {
                text = (await reader.ReadToEndAsync()).Trim('\0', ' ', '\t', '\r', '\n');
            }
            if (text.StartsWith("{"))
            {
                try
                {
                    return JsonNode.Parse(text).AsObject();
                }
                catch (JsonException)
                {
                }
            }
            foreach (var field in QueryHelpers.ParseQuery(text))
            {
                body[field.Key] = field.Value.ToString();
            }
            return body;
        }

        /// <summary>A string field of a body, or null.</summary>
        public static string Text(JsonObject body, string name)
        {
            var node = body[name];
            if (node == null)
            {
                return null;
            }
            return node.GetValueKind() == JsonValueKind.String ? node.GetValue<string>() : node.ToJsonString();
        }

        /// <summary>A string-array field of a body, or empty.</summary>
        public static List<string> TextList(JsonObject body, string name)
        {
            var array = body[name] as JsonArray;
            return array == null ? new List<string>() : array.Select(x => x?.ToString()).ToList();
        }
    }
}
