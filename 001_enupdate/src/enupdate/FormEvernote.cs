/*
 * Runs an OAuth sign-in inside an embedded browser and stores the resulting access token. The
 * caller must set ConsumerKey, ConsumerSecret, BaseUrl and CallBack before the form loads, because
 * Load uses them to request a temporary token from BaseUrl + "/oauth" and then sends the browser
 * to the authorization page. When a page whose URL starts with CallBack finishes loading, its
 * token and verifier are exchanged for an access token. That token is passed through
 * Cipher.Encrypt and written to setting.config in a per-user folder. The dialog result is Cancel
 * when any step throws, otherwise OK.
 */
using System;
using System.Linq;
using System.Web;
using System.Net;
using System.Text.RegularExpressions;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace enupdate
{
    //--------------------------------------------------------
	public class FormEvernote : Form
	{
        private System.ComponentModel.IContainer components = null;
        private WebBrowser webBrowser;

        /// <summary>
        /// Public fields read by both the Load handler and DocumentCompleted, so changing them
        /// while the form is open affects the second exchange.
        /// </summary>
        public String ConsumerKey = "";
        public String ConsumerSecret = "";
        public String BaseUrl = "";
        public String CallBack = "";

        //--------------------------------------------------------
        public FormEvernote() {
            InitializeComponent();
        }

        //--------------------------------------------------------
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //--------------------------------------------------------
        private void InitializeComponent() {
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            //
            // webBrowser
            //
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.Location = new System.Drawing.Point(0, 0);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.ScriptErrorsSuppressed = true;
            this.webBrowser.Size = new System.Drawing.Size(392, 516);
            this.webBrowser.TabIndex = 0;
            this.webBrowser.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.webBrowser_Navigating);
            this.webBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser_DocumentCompleted);
            this.webBrowser.Navigated += new System.Windows.Forms.WebBrowserNavigatedEventHandler(this.webBrowser_Navigated);
            //
            // FormEvernote
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(392, 516);
            this.Controls.Add(this.webBrowser);
            this.Name = "FormEvernote";
            this.Load += new System.EventHandler(this.FormEvernote_Load);
            this.ResumeLayout(false);
        }

        //--------------------------------------------------------
        private void FormEvernote_Load(object sender, EventArgs e) {
            // A failed request makes GetResponse throw, which lands here. On a modal form, setting
            // DialogResult closes the dialog.
            try{
                getAccessToken(ConsumerKey, ConsumerSecret);
			}catch {
                this.DialogResult = DialogResult.Cancel;
                return;
			}
        }

        //--------------------------------------------------------
        private void getAccessToken(string consumer_key, string consumer_secret) {
            // This stops HttpWebRequest from sending an "Expect: 100-continue" header. It is a
            // process-wide ServicePointManager setting, so it also affects later requests.
            ServicePointManager.Expect100Continue = false;

            OAuth.OAuthBase oauth = new OAuth.OAuthBase();

            String nonce = this.GenerateNonce();
            Uri sigUrl = new Uri(BaseUrl + "/oauth");
            String timeStamp = this.GenerateTimestamp();
            String normalizedUrl;
            String normalizedReqParam;
            // The token and token secret are empty because no token exists yet. normalizedReqParam
            // returns the oauth_ parameters that are placed in the query below.
            String sig = oauth.GenerateSignature(sigUrl,
                consumer_key,
                consumer_secret,
                "",
                "",
                "GET",
                timeStamp,
                nonce,
                OAuth.OAuthBase.SignatureTypes.PLAINTEXT,
                out normalizedUrl,
                out normalizedReqParam);

            string sUrl = CallBack;
            String url = HttpUtility.UrlEncode(sUrl);

            // The query order is normalized parameters, signature, then the URL-encoded callback.
            // The signature itself is inserted as returned.
            var httpWebRequest = (HttpWebRequest)WebRequest.Create(String.Format(sigUrl +"?{0}&oauth_signature={1}&oauth_callback={2}", normalizedReqParam,
                        sig, HttpUtility.UrlEncode(sUrl)));
            httpWebRequest.Method = "GET";

            var response_http = (HttpWebResponse)httpWebRequest.GetResponse();

            Stream st = response_http.GetResponseStream();
            StreamReader sr = new StreamReader(st, Encoding.GetEncoding(932));
            string sResponseResult = sr.ReadToEnd();
            sr.Close();
            st.Close();

            String tokenSecret = "";
            // The pattern expects oauth_token, oauth_token_secret and oauth_callback in that
            // order. Example:
            // "oauth_token=abc&oauth_token_secret=xyz&oauth_callback_confirmed=true" gives "abc".
            // With no match the group is empty and the browser navigates with an empty token.
            String token = Regex.Match(sResponseResult, @"oauth_token=(.*?)&oauth_token_secret=.*?&oauth_callback.*").Groups[1].Value;
            tokenSecret = Regex.Match(sResponseResult, @"oauth_token=(.*?)&oauth_token_secret=(.*?)&oauth_callback.*").Groups[2].Value;

            String target_url = String.Format(BaseUrl + "/OAuth.action?oauth_token={0}", token);
            // Navigation is asynchronous, so Load returns here and the flow continues in
            // webBrowser_DocumentCompleted once the service redirects to CallBack.
            webBrowser.Navigate(target_url);

            return;
        }

        //--------------------------------------------------------
        /// <summary>
		/// 12文字以下の文字列を生成します        /// </summary>
		/// <returns></returns>
		private String GenerateNonce() {
            // Each of the 8 characters is drawn from the 62-character alphabet using a new Random
            // seeded from the clock.
            Random random = new Random();
            const string _str = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            StringBuilder builder = new StringBuilder(8);
            for (int ix = 0; ix < 8; ix++) {
                builder.Append(_str[random.Next(_str.Length)]);
            }
            return builder.ToString();
        }
        /// <summary>
        /// UNIX時刻の秒数を文字列で返します
        /// </summary>
        /// <returns></returns>
        private String GenerateTimestamp() {
            // Convert.ToInt64 rounds to the nearest whole second rather than truncating. For
            // example, 10.6 seconds after the epoch gives "11".
            TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            return Convert.ToInt64(ts.TotalSeconds).ToString();
        }

        //--------------------------------------------------------
        private void webBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e) {
            return;
        }

        //--------------------------------------------------------
        private void webBrowser_Navigated(object sender, WebBrowserNavigatedEventArgs e) {
            return;
        }

        //--------------------------------------------------------
        private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e) {
            // This event also fires for the sign-in pages themselves. Those are ignored until the
            // browser reaches the callback URL.
            String url = e.Url.ToString();
            if (!url.StartsWith( CallBack))
                return;

            DialogResult ret = DialogResult.OK;
            try{
                string[] rv = url.ToString().Split(new Char[] { '?' });
                string[] queryParas = rv[1].Split(new Char[] { '&' });
                var para = queryParas.Select(s => s.Split(new Char[] { '=' })).ToDictionary(s => s.First(), s => s.Last());
                String new_token = para["oauth_token"];
                String verifyCaption = para["oauth_verifier"];


                Uri sigUrl = new Uri(BaseUrl + "/oauth");
                string nonce = this.GenerateNonce();
                String timestamp = this.GenerateTimestamp();
                String normalizedUrl, normalizedReqParam;
                OAuth.OAuthBase oauth = new OAuth.OAuthBase();
                // The signature is built the same way as in getAccessToken, still with an empty
                // token and secret. The token and verifier travel only as extra query parameters.
                string sig = oauth.GenerateSignature(sigUrl,
                   ConsumerKey,
                    ConsumerSecret,
                    "",
                    "",
                    "GET",
                    timestamp,
                    nonce,
                    OAuth.OAuthBase.SignatureTypes.PLAINTEXT,
                    out normalizedUrl,
                    out normalizedReqParam);


                // The format indexes put the token ({3}) before the signature ({1}) and the
                // verifier ({2}) last. The POST carries everything in the query and sends no body.
                var httpWebRequest = (HttpWebRequest)WebRequest.Create(String.Format(sigUrl + "?{0}&oauth_token={3}&oauth_signature={1}&oauth_verifier={2}",
                    normalizedReqParam, sig, verifyCaption, new_token));
                httpWebRequest.Method = "POST";
                var response_http = (HttpWebResponse)httpWebRequest.GetResponse();

                Stream st = response_http.GetResponseStream();
                StreamReader sr = new StreamReader(st, Encoding.GetEncoding(932));
                string sParam = sr.ReadToEnd();
                sr.Close();
                st.Close();

                string[] arrParam = sParam.Split(new Char[] { '&' });
                // Substring(12) skips the 12 characters of "oauth_token=". For example,
                // "oauth_token=S%3D1&..." stores "S=1". If the first pair is not the token,
                // nothing is written but the result stays OK.
                if (arrParam[0].StartsWith("oauth_token=")) {
                    string accessToken = HttpUtility.UrlDecode(arrParam[0].Substring(12));
                    Cipher cipher = new Cipher();
                    writeToken(cipher.Encrypt(accessToken));
                }
            }catch(Exception x) {
                String msg = x.Message;
                msg.ToString();
                ret = DialogResult.Cancel;
            }
            // The browser is disposed before closing so it raises no further events.
            webBrowser.Dispose();
            this.DialogResult = ret;
            Close();
            return;
        }

        //-------------------------------
        private void writeToken(String token) {
            try {
                String path = GetSettingPath();
                System.IO.Path.GetFullPath(path);
                // The StreamWriter replaces any existing file, leaving the encrypted token as its
                // only line.
                using (System.IO.StreamWriter writer = new System.IO.StreamWriter(path)) {
                    try {
                        writer.WriteLine(token);
                    }catch (System.IO.EndOfStreamException) { }
                    writer.Close();
                }
            }catch(Exception x) {
                String msg = x.Message;
                msg.ToString();
                // passed on, so the dialog ends as Cancel when no token was stored
                throw;
            }
        }

        //-------------------------------
        private String GetConfigPath() {
            // This is the fallback used when the product-version folder cannot be found in
            // LocalUserAppDataPath.
            String path = Application.StartupPath + Path.DirectorySeparatorChar;
            try {
                // LocalUserAppDataPath ends with the product version folder; cutting at that
                // version leaves the per-product folder with its trailing separator, so
                // "setting.config" can be appended directly. If the version is not found,
                // Substring throws and the startup folder, with a separator added, is used.
                int i = Application.LocalUserAppDataPath.IndexOf(Application.ProductVersion);
                path = Application.LocalUserAppDataPath.Substring(0, i);
            }catch(Exception x) {
                String msg = x.Message;
                msg.ToString();
            }
            return path;
        }

        //-------------------------------
        private String GetSettingPath() {
            // The path has no separator added, so GetConfigPath returns a folder ending in a
            // separator.
            return GetConfigPath() + "setting.config";
        }
	}
}
