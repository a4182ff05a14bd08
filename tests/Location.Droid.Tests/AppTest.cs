using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Android;
using Android.Content;
using Android.Webkit;
using TowingServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Location.Droid.Tests
{
    /// <summary>
    /// Runs the towing server stand-in in this process and gives each test a device as new: no app
    /// running, an empty data folder, an English locale, API 28 with location granted, and one
    /// company T1 with one call C1 (status 2, cycle 1000 ms).
    /// </summary>
    public abstract class AppTest : IDisposable
    {
        protected const string Link = "nettelsarixtelsarix://open?tokenid=T1&cid=C1";
        static readonly string dataPath = Path.Combine(Directory.CreateTempSubdirectory().FullName, "data.json");

        static AppTest()
        {
            WriteData(2);
            Server.Start(dataPath);
            Device.TrustCertificate(Server.CertificatePath);
        }

        protected AppTest()
        {
            Device.KillApp();
            Device.DataFolder = Directory.CreateTempSubdirectory().FullName;
            Device.Locale = new Java.Util.Locale("en", "US");
            Device.SdkInt = 28;
            Device.LocationGranted = true;
            Device.GrantWhenAsked = false;
            WriteData(2);
            Server.Hits.Clear();
        }

        public void Dispose()
        {
            Device.Idle();
        }

        protected static void WriteData(double callStatus, bool suppressFireUp = false, Action<Data> change = null)
        {
            var data = new Data {
                SuppressFireUp = suppressFireUp,
                Companies = { new Company { tokenid = "T1", encComGUID = "COM1", GuidSecret = "S1", CompanyName = "Test Towing" } },
                Calls = { new Call { tokenid = "T1", cid = "C1", encOperGUID = "OP1", CallStatus = callStatus, CycleTime = 1000 } }
            };
            change?.Invoke(data);
            File.WriteAllText(dataPath, JsonSerializer.Serialize(data));
        }

        /// <summary>Opens MainActivity as the launcher does, for a link or from the home screen, and waits until the app is idle.</summary>
        protected static MainActivity Launch(string link = null)
        {
            MainActivity activity = Device.Launch<MainActivity>(link == null ? new Intent(Intent.ActionMain) : new Intent(Intent.ActionView, Android.Net.Uri.Parse(link)));
            Device.Idle();
            return activity;
        }

        protected static void Fix(double latitude, double longitude)
        {
            Device.PushFix(latitude, longitude);
            Device.Idle();
        }

        protected static List<Hit> Received(string qr)
        {
            return Server.Hits.Where(h => h.Qr == qr).ToList();
        }

        protected static string WebViewUrl(MainActivity activity)
        {
            return activity.FindViewById<WebView>(Resource.Id.webView).Url;
        }
    }
}
