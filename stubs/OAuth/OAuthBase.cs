// Stand-in for the OAuth 1.0 helper class OAuth.OAuthBase that enupdate signs its requests with:
// only the PLAINTEXT signature that its callers ask for.
using System;
using System.Collections.Generic;
using System.Linq;

namespace OAuth
{
    public class OAuthBase
    {
        public enum SignatureTypes
        {
            PLAINTEXT
        }

        /// <summary>
        /// Returns the PLAINTEXT signature (consumer secret '&amp;' token secret), encoded to stand in a query string;
        /// normalizedUrl is scheme, host, port (when not the default) and path; normalizedRequestParameters are the
        /// URL's own query parameters and the oauth_ parameters, sorted and joined by '&amp;'.
        /// </summary>
        public string GenerateSignature(Uri url, string consumerKey, string consumerSecret, string token, string tokenSecret,
            string httpMethod, string timeStamp, string nonce, SignatureTypes signatureType,
            out string normalizedUrl, out string normalizedRequestParameters)
        {
            normalizedUrl = url.Scheme + "://" + url.Host + (url.IsDefaultPort ? "" : ":" + url.Port) + url.AbsolutePath;

            List<string> parameters = url.Query.TrimStart('?').Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            parameters.Add("oauth_consumer_key=" + Uri.EscapeDataString(consumerKey));
            parameters.Add("oauth_nonce=" + Uri.EscapeDataString(nonce));
            parameters.Add("oauth_signature_method=" + signatureType);
            parameters.Add("oauth_timestamp=" + Uri.EscapeDataString(timeStamp));
            if (!string.IsNullOrEmpty(token))
            {
                parameters.Add("oauth_token=" + Uri.EscapeDataString(token));
            }
            parameters.Add("oauth_version=1.0");
            parameters.Sort(StringComparer.Ordinal);
            normalizedRequestParameters = string.Join("&", parameters);

            string signature = Uri.EscapeDataString(consumerSecret ?? "") + "&" + Uri.EscapeDataString(tokenSecret ?? "");
            return Uri.EscapeDataString(signature);
        }
    }
}
