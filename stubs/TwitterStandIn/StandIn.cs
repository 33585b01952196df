// Stand-in for the Twitter service: the OAuth 1.0a PIN sign-in (request token, authorize page with
// the PIN, access token) and the REST API 1.1 timelines, list and search that tw2pmr reads, served
// with HttpListener from the posts of a JSON file ({"statuses": [...], "lists": [...]}), read anew
// on every request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace TwitterStandIn
{
    public class StandIn : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly string postsPath;
        readonly Random random = new Random();
        // request token -> { secret, PIN }
        readonly Dictionary<string, string[]> requestTokens = new Dictionary<string, string[]>();
        /// <summary>Access tokens handed out, token -> secret.</summary>
        public readonly Dictionary<string, string> AccessTokens = new Dictionary<string, string>();

        public StandIn(string prefix, string postsPath)
        {
            listener.Prefixes.Add(prefix);
            this.postsPath = postsPath;
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = listener.GetContext();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    Handle(context);
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        void Handle(HttpListenerContext context)
        {
            int status = 200;
            string type = "application/json";
            string body;
            try
            {
                string path = context.Request.Url.AbsolutePath;
                string raw = context.Request.RawUrl;
                Dictionary<string, string> query = ParseForm(raw.Contains("?") ? raw.Substring(raw.IndexOf('?') + 1) : "");
                Dictionary<string, string> oauth = ParseAuthorization(context.Request.Headers["Authorization"]);
                if (path == "/oauth/request_token" && context.Request.HttpMethod == "POST")
                {
                    string token = NewKey(), secret = NewKey(), pin = random.Next(1000000, 9999999).ToString();
                    lock (requestTokens) requestTokens[token] = new[] { secret, pin };
                    Console.WriteLine("request token issued; its PIN page: " + listener.Prefixes.First() + "oauth/authorize?oauth_token=" + token);
                    type = "application/x-www-form-urlencoded";
                    body = "oauth_token=" + token + "&oauth_token_secret=" + secret + "&oauth_callback_confirmed=true";
                }
                else if (path == "/oauth/authorize")
                {
                    // The PIN is shown at once, with none of the sign-in or consent step of
                    // Twitter's authorize page.
                    string[] entry = null;
                    lock (requestTokens) requestTokens.TryGetValue(Get(query, "oauth_token"), out entry);
                    type = "text/html; charset=utf-8";
                    if (entry == null)
                    {
                        status = 404;
                        body = "<html><body><p>Unknown request token.</p></body></html>";
                    }
                    else
                    {
                        body = "<html><body><p>Enter this PIN in the application:</p><p id=\"pin\"><code>" + entry[1] + "</code></p></body></html>";
                    }
                }
                else if (path == "/oauth/access_token" && context.Request.HttpMethod == "POST")
                {
                    string token = Get(oauth, "oauth_token");
                    string[] entry = null;
                    lock (requestTokens) requestTokens.TryGetValue(token, out entry);
                    if (entry == null || entry[1] != Get(oauth, "oauth_verifier"))
                    {
                        status = 401;
                        body = "Invalid request token or PIN.";
                    }
                    else
                    {
                        lock (requestTokens) requestTokens.Remove(token);
                        string access = NewKey(), secret = NewKey();
                        lock (AccessTokens) AccessTokens[access] = secret;
                        type = "application/x-www-form-urlencoded";
                        // Twitter's reply also carries user_id, and its screen_name is the
                        // signed-in account's; here it is always standin.
                        body = "oauth_token=" + access + "&oauth_token_secret=" + secret + "&screen_name=standin";
                    }
                }
                else if (string.IsNullOrEmpty(Get(oauth, "oauth_token")))
                {
                    status = 401;
                    body = "{\"errors\":[{\"code\":215,\"message\":\"Bad Authentication data.\"}]}";
                }
                else
                {
                    body = Api(path, query, out status);
                }
            }
            catch (Exception ex)
            {
                status = 500;
                type = "text/plain";
                body = ex.Message;
            }
            try
            {
                byte[] data = Encoding.UTF8.GetBytes(body);
                context.Response.StatusCode = status;
                context.Response.ContentType = type;
                context.Response.ContentLength64 = data.Length;
                context.Response.OutputStream.Write(data, 0, data.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
            }
        }

        // The read endpoints: newest first, ids above since_id and not above max_id, at most count.
        string Api(string path, Dictionary<string, string> query, out int status)
        {
            status = 200;
            JObject file = JObject.Parse(File.ReadAllText(postsPath, Encoding.UTF8));
            IEnumerable<JToken> posts;
            switch (path)
            {
                case "/1.1/statuses/home_timeline.json":
                    // Every post of the file is returned, where Twitter gives only those of the
                    // user and the accounts it follows.
                    posts = Posts(file);
                    break;
                case "/1.1/statuses/user_timeline.json":
                    // Without screen_name nothing matches here, where Twitter falls back to the
                    // signed-in user.
                    posts = Posts(file).Where(p => string.Equals((string)p["user"]["screen_name"], Get(query, "screen_name"), StringComparison.OrdinalIgnoreCase));
                    break;
                case "/1.1/lists/statuses.json":
                    JToken list = (file["lists"] ?? new JArray()).FirstOrDefault(l =>
                        string.Equals((string)l["owner"], Get(query, "owner_screen_name"), StringComparison.OrdinalIgnoreCase)
                        && string.Equals((string)l["slug"], Get(query, "slug"), StringComparison.OrdinalIgnoreCase));
                    if (list == null)
                    {
                        status = 404;
                        return "{\"errors\":[{\"code\":34,\"message\":\"Sorry, that page does not exist.\"}]}";
                    }
                    var members = list["members"].Select(m => ((string)m).ToLowerInvariant()).ToList();
                    posts = Posts(file).Where(p => members.Contains(((string)p["user"]["screen_name"]).ToLowerInvariant()));
                    break;
                case "/1.1/search/tweets.json":
                    string[] words = Get(query, "q").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    string lang = Get(query, "lang");
                    // Only exclude:retweets is understood, as a test for an "RT @" prefix; every
                    // other word must appear in the text, unlike Twitter's full search syntax.
                    posts = Posts(file).Where(p =>
                        words.All(w => w == "exclude:retweets" ? !((string)p["text"]).StartsWith("RT @")
                            : ((string)p["text"]).IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0)
                        && (lang == "" || (string)p["lang"] == lang));
                    break;
                default:
                    status = 404;
                    return "{\"errors\":[{\"code\":34,\"message\":\"Sorry, that page does not exist.\"}]}";
            }
            ulong sinceId = ulong.Parse(Get(query, "since_id", "0"));
            ulong maxId = ulong.Parse(Get(query, "max_id", ulong.MaxValue.ToString()));
            // The default of 20 holds for every endpoint and there is no cap, where Twitter
            // defaults search to 15 and caps it at 100, and caps timelines at 200.
            int count = int.Parse(Get(query, "count", "20"));
            var page = new JArray(posts.Where(p => (ulong)p["id"] > sinceId && (ulong)p["id"] <= maxId)
                .OrderByDescending(p => (ulong)p["id"]).Take(count));
            // Twitter's search reply also has a search_metadata object next to statuses.
            JToken reply = path == "/1.1/search/tweets.json" ? (JToken)new JObject { ["statuses"] = page } : page;
            return reply.ToString(Formatting.None);
        }

        static IEnumerable<JToken> Posts(JObject file)
        {
            return file["statuses"] ?? new JArray();
        }

        static string NewKey()
        {
            return Guid.NewGuid().ToString("N");
        }

        static string Get(Dictionary<string, string> values, string name, string fallback = "")
        {
            string value;
            return values.TryGetValue(name, out value) ? value : fallback;
        }

        static Dictionary<string, string> ParseForm(string form)
        {
            var values = new Dictionary<string, string>();
            foreach (string pair in form.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string name = eq < 0 ? pair : pair.Substring(0, eq);
                values[Uri.UnescapeDataString(name.Replace('+', ' '))] = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
            }
            return values;
        }

        // The parameters of an "OAuth k="v", ..." Authorization header; none without one.
        static Dictionary<string, string> ParseAuthorization(string header)
        {
            var values = new Dictionary<string, string>();
            if (header != null && header.StartsWith("OAuth "))
            {
                foreach (Match m in Regex.Matches(header, "([A-Za-z_]+)=\"([^\"]*)\""))
                {
                    values[m.Groups[1].Value] = Uri.UnescapeDataString(m.Groups[2].Value);
                }
            }
            return values;
        }
    }
}
