// Stand-in for the panel API (http://panel.tracking-host.example/): checks what the app sends against
// the accounts in its data file and answers with the WebApiResult JSON that the app reads.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PanelServer
{
    public class ApiServer : Listener
    {
        readonly JArray accounts;
        readonly JArray accountInfo;

        public ApiServer(string dataFile, int port = 80) : base(port)
        {
            var data = JObject.Parse(File.ReadAllText(dataFile));
            accounts = (JArray)data["accounts"];
            accountInfo = (JArray)data["accountInfo"];
        }

        protected override void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            lock (accounts)
            {
                switch (request.Url.AbsolutePath)
                {
                    case "/api/AccountApi/UserGuid":
                        var mail = (string)JObject.Parse(Body(request))["mail"];
                        var known = Account(mail);
                        Result(context, known == null ? null : new JObject { ["guid"] = known["guid"], ["mail"] = known["mail"] }, "Kullanıcı bulunamadı");
                        return;
                    case "/api/AccountApi/SignInFromDevice":
                        var account = SignedIn(request);
                        if (account == null) { Reply(context, 401, ""); return; }
                        context.Response.AppendHeader("Set-Cookie", "ASP.NET_SessionId=" + Guid.NewGuid().ToString("N") + "; path=/");
                        var reply = (JObject)account.DeepClone();
                        reply.Remove("password");
                        reply.Remove("lang");
                        Result(context, reply, null);
                        return;
                    case "/api/DataConnect/Get":
                        if (SignedIn(request) == null) { Reply(context, 401, ""); return; }
                        if (request.QueryString["queryKod"] != "TEMEL_API_ACCOUNT_INFO") { Result(context, null, "Sorgu bulunamadı"); return; }
                        var codes = JArray.Parse(request.QueryString["queryParameters"]).ToDictionary(p => (string)p[0], p => (string)p[1] ?? "");
                        var firmaId = int.Parse(request.QueryString["firmaId"]);
                        var rows = accountInfo.Where(r => (int)r["firma_no"] == firmaId
                            && (string)r["cari"] == codes["CARI"] && (string)r["cari_yetkili"] == codes["CARIYETKILI"] && (string)r["cari_personel"] == codes["CARIPERSONEL"]);
                        Result(context, new JArray(rows.Select(r => new JObject { ["cari_unvan"] = r["cari_unvan"], ["cari_yetkili_adi"] = r["cari_yetkili_adi"], ["cari_personel_adi"] = r["cari_personel_adi"] })), null);
                        return;
                    case "/api/AccountApi/SignUpFromDevice":
                        var post = JObject.Parse(Body(request));
                        if (Account((string)post["mail"]) != null) { Result(context, null, "Bu mail adresi zaten kayıtlı"); return; }
                        var created = new JObject
                        {
                            ["id"] = accounts.Max(a => (int)a["id"]) + 1,
                            ["guid"] = Guid.NewGuid().ToString(),
                            ["lang"] = "tr",
                            ["mail"] = post["mail"],
                            ["password"] = string.IsNullOrEmpty((string)post["password"]) ? Guid.NewGuid().ToString("N").Substring(0, 8) : post["password"],
                            ["adi"] = (bool)post["iscompany"] ? post["company_name"] : post["name"] + " " + post["surname"],
                        };
                        accounts.Add(created);
                        Result(context, new JObject { ["guid"] = created["guid"], ["mail"] = created["mail"], ["password"] = created["password"] }, null);
                        return;
                    default:
                        Reply(context, 404, "");
                        return;
                }
            }
        }

        JObject Account(string mail)
            => accounts.OfType<JObject>().FirstOrDefault(a => string.Equals((string)a["mail"], mail, StringComparison.OrdinalIgnoreCase));

        // The account whose lang:guid:mail:password the Basic header carries, or null.
        JObject SignedIn(HttpListenerRequest request)
        {
            var header = request.Headers["Authorization"];
            if (header == null || !header.StartsWith("Basic ")) return null;
            var parts = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6))).Split(new[] { ':' }, 4);
            var account = parts.Length == 4 ? Account(parts[2]) : null;
            return account != null && (string)account["lang"] == parts[0] && (string)account["guid"] == parts[1] && (string)account["password"] == parts[3] ? account : null;
        }

        static void Result(HttpListenerContext context, JToken data, string error)
        {
            var result = new JObject { ["type"] = 0, ["status"] = data == null ? "error" : "success", ["message"] = data == null ? error : null, ["data"] = data };
            Reply(context, 200, result.ToString(Formatting.None));
        }
    }
}
