// Stand-in for the OAuthLib library's Consumer (OAuth 1.0a client, HMAC-SHA1 signatures), written
// from tw2pmr's calls in FormViewer and FormSetting.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace OAuthLib
{
    public class Consumer
    {
        readonly string consumerKey;
        readonly string consumerSecret;
        static readonly Random random = new Random();

        public Consumer(string consumerKey, string consumerSecret)
        {
            this.consumerKey = consumerKey;
            this.consumerSecret = consumerSecret;
        }

        /// <summary>Proxy used for every request; null for a direct connection.</summary>
        public IWebProxy Proxy { get; set; }

        /// <summary>Asks the service for a request token (callback "oob": the user is shown a PIN).</summary>
        public RequestToken ObtainUnauthorizedRequestToken(string requestTokenUrl, string realm)
        {
            var reply = RequestToken(requestTokenUrl, realm, null, new Parameter("oauth_callback", "oob"));
            return new RequestToken(reply["oauth_token"], reply["oauth_token_secret"]);
        }

        /// <summary>The page where the user authorizes the request token.</summary>
        public static string BuildUserAuthorizationURL(string authorizeUrl, RequestToken requestToken)
        {
            return authorizeUrl + "?oauth_token=" + Encode(requestToken.TokenValue);
        }

        /// <summary>Trades the authorized request token and its verifier (the PIN) for an access token.</summary>
        public AccessToken RequestAccessToken(string verifier, RequestToken requestToken, string accessTokenUrl, string realm)
        {
            var reply = RequestToken(accessTokenUrl, realm, requestToken,
                new Parameter("oauth_token", requestToken.TokenValue), new Parameter("oauth_verifier", verifier));
            return new AccessToken(reply["oauth_token"], reply["oauth_token_secret"]);
        }

        /// <summary>Sends a signed request; GET parameters go in the query string, others in a form body.</summary>
        public HttpWebResponse AccessProtectedResource(AccessToken accessToken, string url, string method, string realm, Parameter[] parameters)
        {
            method = method.ToUpperInvariant();
            string query = string.Join("&", parameters.Select(p => Encode(p.Name) + "=" + Encode(p.Value)));
            string target = (method == "GET" && query.Length > 0) ? url + "?" + query : url;
            var oauth = new List<Parameter> { new Parameter("oauth_token", accessToken.TokenValue) };
            HttpWebRequest request = CreateRequest(url, target, method, realm, accessToken.TokenSecret, oauth, parameters);
            if (method != "GET")
            {
                byte[] body = Encoding.ASCII.GetBytes(query);
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = body.Length;
                using (Stream s = request.GetRequestStream())
                {
                    s.Write(body, 0, body.Length);
                }
            }
            return (HttpWebResponse)request.GetResponse();
        }

        // POSTs to a token endpoint and reads the form-encoded reply.
        Dictionary<string, string> RequestToken(string url, string realm, Token token, params Parameter[] oauth)
        {
            HttpWebRequest request = CreateRequest(url, url, "POST", realm, token == null ? "" : token.TokenSecret, oauth.ToList(), new Parameter[0]);
            request.ContentLength = 0;
            using (var response = (HttpWebResponse)request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                var reply = new Dictionary<string, string>();
                foreach (string pair in reader.ReadToEnd().Split('&'))
                {
                    int eq = pair.IndexOf('=');
                    if (eq > 0)
                    {
                        reply[Uri.UnescapeDataString(pair.Substring(0, eq))] = Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
                    }
                }
                if (!reply.ContainsKey("oauth_token") || !reply.ContainsKey("oauth_token_secret"))
                {
                    throw new WebException("The token reply holds no oauth_token and oauth_token_secret.");
                }
                return reply;
            }
        }

        // Builds the request for target (url with its query) with its Authorization header: the
        // oauth_ parameters, signed with HMAC-SHA1 over the method, url and every parameter.
        HttpWebRequest CreateRequest(string url, string target, string method, string realm, string tokenSecret, List<Parameter> oauth, Parameter[] parameters)
        {
            oauth.Add(new Parameter("oauth_consumer_key", consumerKey));
            oauth.Add(new Parameter("oauth_nonce", Nonce()));
            oauth.Add(new Parameter("oauth_signature_method", "HMAC-SHA1"));
            oauth.Add(new Parameter("oauth_timestamp", ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds).ToString()));
            oauth.Add(new Parameter("oauth_version", "1.0"));

            var uri = new Uri(url);
            var all = oauth.Concat(parameters).Select(p => new[] { Encode(p.Name), Encode(p.Value) }).ToList();
            string normalized = string.Join("&", all
                .OrderBy(p => p[0], StringComparer.Ordinal).ThenBy(p => p[1], StringComparer.Ordinal)
                .Select(p => p[0] + "=" + p[1]));
            string baseUrl = uri.Scheme.ToLowerInvariant() + "://" + uri.Authority.ToLowerInvariant() + uri.AbsolutePath;
            string baseString = method + "&" + Encode(baseUrl) + "&" + Encode(normalized);
            string signature;
            using (var hmac = new HMACSHA1(Encoding.ASCII.GetBytes(Encode(consumerSecret) + "&" + Encode(tokenSecret))))
            {
                signature = Convert.ToBase64String(hmac.ComputeHash(Encoding.ASCII.GetBytes(baseString)));
            }
            oauth.Add(new Parameter("oauth_signature", signature));

            var header = new StringBuilder("OAuth ");
            if (!string.IsNullOrEmpty(realm))
            {
                header.Append("realm=\"" + Encode(realm) + "\", ");
            }
            header.Append(string.Join(", ", oauth.Select(p => Encode(p.Name) + "=\"" + Encode(p.Value) + "\"")));

            var request = (HttpWebRequest)WebRequest.Create(target);
            request.Method = method;
            request.Headers[HttpRequestHeader.Authorization] = header.ToString();
            if (Proxy != null)
            {
                request.Proxy = Proxy;
            }
            return request;
        }

        static string Nonce()
        {
            lock (random)
            {
                return random.Next(100000000, int.MaxValue).ToString("x") + random.Next().ToString("x");
            }
        }

        /// <summary>Percent-encoding of RFC 3986 as OAuth 1.0a asks: all but A-Z a-z 0-9 - . _ ~, from UTF-8.</summary>
        public static string Encode(string value)
        {
            var sb = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(value ?? ""))
            {
                if ((b >= 'A' && b <= 'Z') || (b >= 'a' && b <= 'z') || (b >= '0' && b <= '9') || b == '-' || b == '.' || b == '_' || b == '~')
                {
                    sb.Append((char)b);
                }
                else
                {
                    sb.Append('%').Append(b.ToString("X2"));
                }
            }
            return sb.ToString();
        }
    }
}
