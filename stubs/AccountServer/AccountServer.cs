// Stand-in for the account server, which cannot be had here. A small HTTP server bound to
// 127.0.0.1 that answers the program's four requests (login, token, settings, version) from the
// accounts data file beside it. Start: AccountServer.exe [prefix] [data file]
// (default http://127.0.0.1:8790/ and accounts.json, as in the program's App.config).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Script.Serialization;

namespace AccountServer
{
    public class Account
    {
        public string email, password, user_id, access_token;
        public bool multi_account;
        public string error_desc, error_desc_jpn, error_url;
    }

    public class LatestVersion
    {
        public string version, desc, url;
    }

    public class AccountData
    {
        public List<Account> accounts = new List<Account>();
        public LatestVersion latest_version;
    }

    public class Server
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly AccountData data;
        private readonly JavaScriptSerializer json = new JavaScriptSerializer();

        public Server(string prefix, string dataFile)
        {
            data = json.Deserialize<AccountData>(File.ReadAllText(dataFile, Encoding.UTF8));
            listener.Prefixes.Add(prefix);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Serve()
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
                string body;
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                object answer = Answer(context.Request.Url.AbsolutePath.Trim('/'), HttpUtility.ParseQueryString(body));
                byte[] bytes = Encoding.UTF8.GetBytes(json.Serialize(answer));
                context.Response.StatusCode = answer == null ? 404 : 200;
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private object Answer(string path, NameValueCollection form)
        {
            switch (path)
            {
                case "login":
                    Account account = data.accounts.Find(a => a.email == form["email"] && a.password == form["password"]);
                    if (account == null)
                        return new { success = false, error_desc = "", error_desc_jpn = "", error_url = "" };
                    if (!string.IsNullOrEmpty(account.error_desc))
                        return new { success = false, account.error_desc, account.error_desc_jpn, account.error_url };
                    return new { success = true, account.user_id, account.access_token };
                case "token":
                case "settings":
                    Account user = data.accounts.Find(a => a.user_id == form["user_id"] && a.access_token == form["access_token"]
                                                           && string.IsNullOrEmpty(a.error_desc));
                    if (user == null) return new { success = false };
                    return new { success = true, user.email, user.multi_account };
                case "version":
                    Version sent;
                    bool older = Version.TryParse(form["version"], out sent) && sent < Version.Parse(data.latest_version.version);
                    return new { success = true, desc = older ? data.latest_version.desc : "", url = older ? data.latest_version.url : "" };
            }
            return null;
        }

        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8790/";
            string dataFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "accounts.json");
            Server server = new Server(prefix, dataFile);
            server.Start();
            Console.WriteLine("Account server stand-in on " + prefix + " (" + dataFile + "); Ctrl+C stops it");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
