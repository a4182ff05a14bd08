/*
 * Stands in for the towing server on this machine: serves /appserver and /sandbox/appserver over
 * HTTPS on 127.0.0.1:443 for www.towing.example, with a self-signed certificate made at start and
 * written to CertificatePath. Its data, the answers' delay included, is read from a JSON file once per
 * request; what it receives is printed and kept in Hits.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace TowingServer
{
    /// <summary>A request as received: the path, its qr, the raw query and, for reflectapperr, the decoded log.</summary>
    public record Hit(string Path, string Qr, string Query, string Log);

    public class Company
    {
        public string tokenid { get; set; }
        public string encComGUID { get; set; }
        public string GuidSecret { get; set; }
        public string CompanyName { get; set; }
        /// <summary>The login reply's other fields, as the data file gives them.</summary>
        [JsonExtensionData] public Dictionary<string, object> Fields { get; set; }
    }

    public class Call
    {
        public string tokenid { get; set; }
        public string cid { get; set; }
        public string encOperGUID { get; set; }
        public double CallStatus { get; set; }
        public int CycleTime { get; set; }
        /// <summary>The getcall reply's other fields, as the data file gives them.</summary>
        [JsonExtensionData] public Dictionary<string, object> Fields { get; set; }
    }

    public class Data
    {
        public bool SuppressFireUp { get; set; }
        /// <summary>How long each answer takes, as on a slow network.</summary>
        public int DelayMs { get; set; }
        public List<Company> Companies { get; set; } = new List<Company>();
        public List<Call> Calls { get; set; } = new List<Call>();
    }

    public static class Server
    {
        public const string Host = "www.towing.example";
        public const string FireUpURL = "https://www.towing.example/tows/fireupapp.html";
        public static readonly string CertificatePath = Path.Combine(Path.GetTempPath(), Host + ".pem");
        public static readonly ConcurrentQueue<Hit> Hits = new ConcurrentQueue<Hit>();
        public static string DataPath;

        public static void Main(string[] args)
        {
            Start(args.Length > 0 ? args[0] : "data.json").WaitForShutdown();
        }

        public static WebApplication Start(string dataPath)
        {
            DataPath = dataPath;
            X509Certificate2 certificate = MakeCertificate();
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.ClearProviders();
            builder.WebHost.ConfigureKestrel(kestrel => kestrel.Listen(IPAddress.Loopback, 443, listen => listen.UseHttps(certificate)));
            WebApplication app = builder.Build();
            app.Use(async (context, next) => {
                Data data = Load();
                context.Items[typeof(Data)] = data;
                await Task.Delay(data.DelayMs);
                await next();
            });
            foreach (string path in new[] { "/appserver", "/sandbox/appserver" }) {
                app.MapGet(path, (HttpRequest request) => Answer(Get(request)));
                app.MapPost(path, async (HttpRequest request) => Answer(await Post(request)));
            }
            app.Start();
            Console.WriteLine("Towing server: https://" + Host + "/appserver, data " + Path.GetFullPath(dataPath) + ", certificate " + CertificatePath);
            return app;
        }

        static X509Certificate2 MakeCertificate()
        {
            using (RSA rsa = RSA.Create(2048)) {
                var request = new CertificateRequest("CN=" + Host, rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                var names = new SubjectAlternativeNameBuilder();
                names.AddDnsName(Host);
                request.CertificateExtensions.Add(names.Build());
                using (X509Certificate2 made = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1))) {
                    File.WriteAllText(CertificatePath, made.ExportCertificatePem());
                    return X509CertificateLoader.LoadPkcs12(made.Export(X509ContentType.Pkcs12), null);
                }
            }
        }

        static Data Load()
        {
            return JsonSerializer.Deserialize<Data>(File.ReadAllText(DataPath), new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
        }

        static IResult Answer(Dictionary<string, object> answer)
        {
            return Results.Text(JsonSerializer.Serialize(answer), "application/json");
        }

        /// <summary>An answer with its status and proc name, the record's other fields from the data file, and an error's description.</summary>
        static Dictionary<string, object> Reply(string status, string procName, string errorDesc = null, Dictionary<string, object> fields = null)
        {
            var answer = new Dictionary<string, object>(fields ?? new Dictionary<string, object>()) { ["Status"] = status, ["ProcName"] = procName };
            if (errorDesc != null) {
                answer["ErrorDesc"] = errorDesc;
            }
            return answer;
        }

        static void Record(HttpRequest request, string qr, string query, string log)
        {
            Hits.Enqueue(new Hit(request.Path, qr, query, log));
            Console.WriteLine(request.Method + " " + request.Path + " qr=" + qr + " " + query);
        }

        /// <summary>HMAC-SHA256 in lowercase hex over the ASCII text, keyed by the ASCII secret.</summary>
        static string Hmac(string secret, string text)
        {
            using (var hmac = new HMACSHA256(Encoding.ASCII.GetBytes(secret))) {
                return Convert.ToHexString(hmac.ComputeHash(Encoding.ASCII.GetBytes(text))).ToLowerInvariant();
            }
        }

        static Dictionary<string, object> Get(HttpRequest request)
        {
            IQueryCollection q = request.Query;
            string qr = q["qr"];
            string query = request.QueryString.Value.TrimStart('?');
            Record(request, qr, query, null);
            var data = (Data)request.HttpContext.Items[typeof(Data)];

            // The signed text is the query before &hmac=; an empty hcid signs with an empty key.
            int at = query.IndexOf("&hmac=");
            string hcid = q["hcid"];
            Company signer = data.Companies.FirstOrDefault(c => c.encComGUID == hcid);
            if (at < 0 || string.IsNullOrEmpty(q["ts"]) || hcid == null || (hcid != "" && signer == null)
                    || Hmac(signer == null ? "" : signer.GuidSecret, query.Substring(0, at)) != q["hmac"]) {
                return Reply("ERR", qr, "Bad signature");
            }

            switch (qr) {
                case "logincompany":
                    Company company = data.Companies.FirstOrDefault(c => c.tokenid == q["tokenid"]);
                    if (company == null) {
                        return Reply("ERR", qr, "Unknown token");
                    }
                    var login = Reply("ACK", qr, fields: company.Fields);
                    login["encComGUID"] = company.encComGUID;
                    login["GuidSecret"] = company.GuidSecret;
                    login["encTokenID"] = company.tokenid;
                    login["CompanyName"] = company.CompanyName;
                    return login;
                case "getcall":
                    Call call = data.Calls.FirstOrDefault(c => c.tokenid == q["tokenid"] && c.cid == q["cid"]);
                    if (call == null) {
                        return Reply("ERR", qr, "Unknown call");
                    }
                    var found = Reply("ACK", qr, fields: call.Fields);
                    found["encOperGUID"] = call.encOperGUID;
                    found["CallStatus"] = call.CallStatus;
                    found["CycleTime"] = call.CycleTime;
                    return found;
                case "postoperpos":
                    Call posted = data.Calls.FirstOrDefault(c => c.encOperGUID == q["oid"]);
                    if (posted == null) {
                        return Reply("ERR", qr, "Unknown operator");
                    }
                    Console.WriteLine("Position of " + posted.encOperGUID + " on call " + posted.cid + ": " + q["lat"] + "," + q["lng"]);
                    bool active = posted.CallStatus < 5 || posted.CallStatus == 33 || posted.CallStatus == 35;
                    return Reply("ACK", active ? qr : qr + "_callcomplete");
                case "suppressfireupapp":
                    return data.SuppressFireUp ? Reply("ACK", qr) : Reply("ERR", qr, FireUpURL);
                default:
                    return Reply("ERR", qr, "Unknown qr");
            }
        }

        /// <summary>reflectapperr: the log is the form field apperr, else the whole body, URL-decoded.</summary>
        static async Task<Dictionary<string, object>> Post(HttpRequest request)
        {
            string qr = request.Query["qr"];
            string body = await new StreamReader(request.Body).ReadToEndAsync();
            var form = QueryHelpers.ParseQuery(body);
            string log = form.ContainsKey("apperr") ? form["apperr"].ToString() : WebUtility.UrlDecode(body);
            Record(request, qr, request.QueryString.Value.TrimStart('?'), log);
            if (qr != "reflectapperr") {
                return Reply("ERR", qr, "Unknown qr");
            }
            Console.WriteLine("Log received:\n" + log.Replace("NEWLINE322", "\n"));
            return Reply("ACK", qr);
        }
    }
}
