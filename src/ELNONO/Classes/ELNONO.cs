/*
 * Holds the one account session the program shares and carries out its exchanges with the account
 * server. SetUriParams keeps the launch URI's user_id and access_token. A successful
 * IsValidUriParamAccessToken or Login then sets UserId and the access token. LoadUserSettings
 * sends those two to fetch the multi-account flag and records it in the registry for
 * IsMultiAccountOK. Every exchange goes through Request, which POSTs form fields to the configured
 * base URL plus a path and deserializes the JSON reply, or gives null when the connection fails.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Net;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;

namespace ELNONO.Classes
{
    /// <summary>
    /// アカウント（アカウントサーバとのやりとり）
    /// </summary>
    public class ELNONO
    {
        private static ELNONO instance;

        // アカウントサーバのアドレス（App.config）
        private static readonly string serverUrl = ConfigurationManager.AppSettings["ServerUrl"];

        /// <summary>
        /// Created on first use and kept for the program's life, so the URI parameters Program sets
        /// before any form opens are seen by every later caller.
        /// </summary>
        public static ELNONO Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ELNONO();
                }
                return instance;
            }
        }

        public string Email { get; set; }
        public string Password { get; set; }
        public string UserId { get; private set; }

        // ログイン失敗時のサーバからのメッセージ
        public string error_desc = "";
        /// <summary>
        /// These keep "" until a refused login fills them; a failed connection rewrites only
        /// error_desc, leaving the other two from any earlier refusal.
        /// </summary>
        public string error_desc_jpn = "";
        public string error_url = "";

        private string accessToken;
        private string uriParamAccessToken;

        /// <summary>
        /// 起動URIの user_id
        /// </summary>
        public string UriParamUserId { get; private set; }

        /// <summary>
        /// 起動URIにアクセストークンがあればダイレクトログイン
        /// </summary>
        public bool IsDirectLogin
        {
            get { return !string.IsNullOrEmpty(uriParamAccessToken); }
        }

        /// <summary>
        /// マルチアカウントが使えるか（LoadUserSettingsで設定に記録したもの）
        /// </summary>
        public bool IsMultiAccountOK
        {
            // An unset value reads as null, which Convert.ToBoolean turns into false; a stored
            // "True" or "False" string parses back to the bool.
            get { return Convert.ToBoolean(Registry.Get("MultiAccountOK")); }
        }

        /// <summary>
        /// 起動URIのクエリ（user_id, access_token）を受け取る
        /// </summary>
        public void SetUriParams(string uri)
        {
            int query = uri.IndexOf('?');
            // For "x?user_id=7&access_token=ab%2Bc" this yields user_id "7" and access_token
            // "ab+c", URL-decoded; without '?' the query is "", so both come out null, as do keys
            // that are absent.
            NameValueCollection param = HttpUtility.ParseQueryString(query < 0 ? "" : uri.Substring(query + 1));
            UriParamUserId = param["user_id"];
            uriParamAccessToken = param["access_token"];
        }

        /// <summary>
        /// メールアドレスとパスワードでログインする
        /// </summary>
        public bool Login()
        {
            Dictionary<string, object> result = Request<Dictionary<string, object>>("login", "email", Email, "password", Password);
            // A null result is a failed connection whose reason Request has already put in
            // error_desc, so only a reply from the server reaches the branch below.
            if (result != null && Convert.ToBoolean(result["success"]))
            {
                UserId = Convert.ToString(result["user_id"]);
                accessToken = Convert.ToString(result["access_token"]);
                return true;
            }
            if (result != null)
            {
                error_desc = Text(result, "error_desc");
                error_desc_jpn = Text(result, "error_desc_jpn");
                error_url = Text(result, "error_url");
            }
            return false;
        }

        /// <summary>
        /// 起動URIのアクセストークンが有効ならそのユーザでログインする
        /// </summary>
        public bool IsValidUriParamAccessToken()
        {
            Dictionary<string, object> result = Request<Dictionary<string, object>>("token", "user_id", UriParamUserId, "access_token", uriParamAccessToken);
            if (result == null || !Convert.ToBoolean(result["success"])) return false;
            UserId = UriParamUserId;
            accessToken = uriParamAccessToken;
            return true;
        }

        /// <summary>
        /// ユーザ設定を読み込んで設定に記録する
        /// </summary>
        public void LoadUserSettings()
        {
            Dictionary<string, object> result = Request<Dictionary<string, object>>("settings", "user_id", UserId, "access_token", accessToken);
            if (result != null && Convert.ToBoolean(result["success"]))
            {
                // Without a successful reply the flag stored earlier stays; the bool goes through
                // SetValue as the string "True" or "False".
                Registry.Set("MultiAccountOK", Convert.ToBoolean(result["multi_account"]));
            }
        }

        /// <summary>
        /// 最新バージョン情報（応答がなければnull）
        /// </summary>
        public LatestVersionJson GetLatestVersion()
        {
            string version = typeof(ELNONO).Assembly.GetName().Version.ToString();
            return Request<LatestVersionJson>("version", "version", version);
        }

        private static string Text(Dictionary<string, object> result, string name)
        {
            object value;
            return result.TryGetValue(name, out value) && value != null ? value.ToString() : "";
        }

        /// <summary>
        /// サーバにPOSTして応答のJSONを返す（つながらなければnull、理由は error_desc に）
        /// </summary>
        private T Request<T>(string path, params string[] nameValues) where T : class
        {
            NameValueCollection values = new NameValueCollection();
            // nameValues alternates name and value, so its length must be even.
            for (int i = 0; i < nameValues.Length; i += 2)
            {
                values.Add(nameValues[i], nameValues[i + 1] ?? "");
            }
            try
            {
                using (WebClient client = new WebClient())
                {
                    byte[] response = client.UploadValues(serverUrl + path, values);
                    // Only WebException is caught below; a body that is not valid JSON makes the
                    // deserializer throw out of Request.
                    return new JavaScriptSerializer().Deserialize<T>(Encoding.UTF8.GetString(response));
                }
            }
            catch (WebException e)
            {
                error_desc = e.Message;
                return null;
            }
        }
    }
}
