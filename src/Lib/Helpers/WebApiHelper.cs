/*
 * Sends one request to a fixed URL, either a GET through Connect or a POST through PostData, and
 * parses the JSON reply into WebApiResult. Each call creates a fresh handler and client and seeds
 * a cookie from SettingsHelper.Current.ApiToken, stored as "name|value|path|domain". It sends
 * Basic authorization made from the colon-joined credentials and throws on a non-success status.
 * After reading the reply, it writes the cookies held for ApiUrl back into ApiToken.
 * WebApiAuthentication copies the credentials from settings when it is constructed.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using Newtonsoft.Json;

namespace Wellevel.Lib.Helpers
{
    public class WebApiHelper
    {
        /// <summary>
        /// The fields of this object are read on every call, so changing them after construction
        /// affects later requests.
        /// </summary>
        private WebApiAuthentication authentication;
        private string url;

        public WebApiHelper(WebApiAuthentication _authentication, string _url)
        {
            this.authentication = _authentication;
            this.url = _url;
        }

        public async Task<WebApiResult> Connect(CancellationToken cancelToken = new CancellationToken())
        {
            WebApiResult webApiResult;

            var cookieContainer = new CookieContainer();
            // The stored token must split into at least four '|' parts. Fewer parts make the
            // indexing below throw.
            if (!string.IsNullOrWhiteSpace(SettingsHelper.Current.ApiToken))
            {
                var tokenSp = SettingsHelper.Current.ApiToken.Split('|');
                cookieContainer.Add(new Cookie(tokenSp[0], tokenSp[1], tokenSp[2], tokenSp[3]));
            }
            using (var handler = new HttpClientHandler { CookieContainer = cookieContainer })
            using (var client = new HttpClient(handler))
            {                
                // Requests time out after 120 seconds. The default cancelToken never cancels.
                client.Timeout = TimeSpan.FromSeconds(120);
                
                // Rebuilt from the current fields on every call instead of using authBase64Data,
                // so edits made to the fields after construction still take effect.
                var connStr = authentication.langCode + ":" + authentication.appKey + ":" + authentication.userName + ":" + authentication.password;
                var connStrBase64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(connStr));

                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", connStrBase64);
                var response = await client.GetAsync(url, cancelToken);
                // Throws HttpRequestException on a non-2xx status. When that happens, the body is
                // not read and the stored token is left as it was.
                response.EnsureSuccessStatusCode();
                var responseStr = await response.Content.ReadAsStringAsync();
                webApiResult = JsonConvert.DeserializeObject<WebApiResult>(responseStr);
                
                // Cookies are read for SettingsHelper.Current.ApiUrl, not for url, which must be
                // an absolute URI. Each cookie overwrites ApiToken, so only the last one is kept.
                // When there are no cookies, the old token stays.
                var cookies = handler.CookieContainer.GetCookies(new Uri(SettingsHelper.Current.ApiUrl));
                foreach (Cookie cookie in cookies)
                {
                    SettingsHelper.Current.ApiToken = cookie.Name + "|" + cookie.Value + "|" + cookie.Path + "|" + cookie.Domain;
                }

                return webApiResult;
            }
        }

        /// <summary>
        /// Works the same way as Connect, except that it POSTs the given content. The same token,
        /// timeout and cookie write-back rules apply.
        /// </summary>
        public async Task<WebApiResult> PostData(StringContent content, CancellationToken cancelToken = new CancellationToken())
        {
            WebApiResult webApiResult;

            var cookieContainer = new CookieContainer();            
            if (!string.IsNullOrWhiteSpace(SettingsHelper.Current.ApiToken))
            {
                var tokenSp = SettingsHelper.Current.ApiToken.Split('|');
                cookieContainer.Add(new Cookie(tokenSp[0], tokenSp[1], tokenSp[2], tokenSp[3]));
            }
            using (var handler = new HttpClientHandler { CookieContainer = cookieContainer })
            using (var client = new HttpClient(handler))
            {               
                client.Timeout = TimeSpan.FromSeconds(120);
                
                var connStr = authentication.langCode + ":" + authentication.appKey + ":" + authentication.userName + ":" + authentication.password;
                var connStrBase64 = Convert.ToBase64String(Encoding.UTF8.GetBytes(connStr));

                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", connStrBase64);
                var response = await client.PostAsync(url, content, cancelToken);
                response.EnsureSuccessStatusCode();
                var responseStr = await response.Content.ReadAsStringAsync();
                webApiResult = JsonConvert.DeserializeObject<WebApiResult>(responseStr);
                
                var cookies = handler.CookieContainer.GetCookies(new Uri(SettingsHelper.Current.ApiUrl));
                foreach (Cookie cookie in cookies)
                {
                    SettingsHelper.Current.ApiToken = cookie.Name + "|" + cookie.Value + "|" + cookie.Path + "|" + cookie.Domain;
                }

                return webApiResult;
            }
        }

    }

    /// <summary>
    /// The reply shape. Newtonsoft matches the lower-case property names to JSON keys, and data,
    /// typed as object, comes back as raw JSON tokens.
    /// </summary>
    public class WebApiResult
    {
        public int type { get; set; }
        public string message { get; set; }
        public object data { get; set; }
        public string status { get; set; }
    }

    /// <summary>
    /// The constructor copies language code, app key, user name and password from settings. It also
    /// stores their colon-joined form as Base64 in authBase64Data.
    /// </summary>
    public class WebApiAuthentication
    {
        public string langCode { get; set; }
        public string appKey { get; set; }
        public string userName { get; set; }
        public string password { get; set; }
        public string authBase64Data { get; set; }

        public WebApiAuthentication()
        {
            this.langCode = SettingsHelper.Current.ApiLangCode;
            this.appKey = SettingsHelper.Current.ApiGuid;
            this.userName = SettingsHelper.Current.ApiUserName;
            this.password = SettingsHelper.Current.ApiPassword;

            var connStr = this.langCode + ":" + this.appKey + ":" + this.userName + ":" + this.password;
            this.authBase64Data = Convert.ToBase64String(Encoding.UTF8.GetBytes(connStr));
        }
    }
}
