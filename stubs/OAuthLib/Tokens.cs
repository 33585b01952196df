// Stand-in for the OAuthLib library's token and parameter types (OAuth 1.0a client), written from
// tw2pmr's calls in FormViewer and FormSetting.
namespace OAuthLib
{
    /// <summary>A name/value pair sent with a protected resource request.</summary>
    public class Parameter
    {
        public Parameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public string Value { get; private set; }
    }

    /// <summary>A token and its secret, as the service hands them out.</summary>
    public abstract class Token
    {
        protected Token(string tokenValue, string tokenSecret)
        {
            TokenValue = tokenValue;
            TokenSecret = tokenSecret;
        }

        public string TokenValue { get; private set; }
        public string TokenSecret { get; private set; }
    }

    /// <summary>The unauthorized request token of the PIN (out-of-band) flow.</summary>
    public class RequestToken : Token
    {
        public RequestToken(string tokenValue, string tokenSecret) : base(tokenValue, tokenSecret) { }
    }

    /// <summary>The access token that signs requests for protected resources.</summary>
    public class AccessToken : Token
    {
        public AccessToken(string tokenValue, string tokenSecret) : base(tokenValue, tokenSecret) { }
    }
}
