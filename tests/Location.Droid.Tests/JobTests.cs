using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Android;
using Location.Droid.Services;
using TowingServer;
using Xunit;

namespace Location.Droid.Tests
{
    /// <summary>One test a job, through MainActivity and LocationService as the app joins them.</summary>
    public class JobTests : AppTest
    {
        [Fact]
        public void DeepLinkLoadsCallPageStoresArgsAndPicksSandbox()
        {
            MainActivity activity = Launch(Link + "&prv=P1&sb=1&dbg=1");

            Assert.Equal("https://www.towing.example/sandbox/tows/Trackapp_insert.html?tokenid=T1&cid=C1&prv=P1&ver=1.4.4", WebViewUrl(activity));
            Assert.Equal("tokenid=T1&cid=C1&prv=P1&sb=1&dbg=1", activity.GetDetail("launchArgs"));
            Assert.NotEmpty(Server.Hits);
            Assert.All(Server.Hits, h => Assert.Equal("/sandbox/appserver", h.Path));
        }

        [Fact]
        public void LoginStoresSecretOrClearsLaunchArgsAndUploadsLog()
        {
            MainActivity activity = Launch(Link);
            Assert.Equal("S1", activity.GetDetail("secret"));
            Assert.Equal("COM1", activity.GetDetail("comguid"));
            Assert.Empty(Received("reflectapperr"));

            MainActivity rejected = Launch("nettelsarixtelsarix://open?tokenid=T9&cid=C1");
            Assert.Equal("", rejected.GetDetail("launchArgs"));
            Assert.StartsWith("VERSION-XAMARIN-1.4.4", Received("reflectapperr").Single().Log);
        }

        [Theory]
        [InlineData(4, true)]
        [InlineData(5, false)]
        [InlineData(33, true)]
        [InlineData(35, true)]
        public void GetCallStartsAndBindsServiceOnlyForActiveCall(double status, bool active)
        {
            WriteData(status);

            MainActivity activity = Launch(Link);

            Assert.StartsWith("qr=getcall&tokenid=T1&cid=C1&ts=", Received("getcall").Single().Query);
            Assert.Equal("OP1", activity.GetDetail("operguid"));
            Assert.Equal("1000", activity.GetDetail("cycletime"));
            Assert.Equal(active ? "true" : "", activity.GetDetail("canpost"));
            Assert.Equal(active ? "tokenid=T1&cid=C1" : "", activity.GetDetail("launchArgs"));
            Assert.Equal(active, Device.Services.Any());
            if (active) {
                Assert.Same(Device.Services.Single(), App.Current.LocationService);
            }
        }

        [Fact]
        public void TrackingPostsOncePerCycleUntilCallIsComplete()
        {
            MainActivity activity = Launch(Link + "&dbg=1");

            Fix(1, 2);
            Fix(3, 4);
            Thread.Sleep(1100);
            Fix(5, 6);
            WriteData(7);
            Thread.Sleep(1100);
            Fix(7, 8);
            Thread.Sleep(1100);
            Fix(9, 10);

            var posts = Received("postoperpos");
            Assert.StartsWith("qr=postoperpos&oid=OP1&cid=C1&lat=1&lng=2&", posts[0].Query);
            Assert.Equal(new[] { "1,2", "5,6", "7,8" }, posts.Select(h => Regex.Match(h.Query, "lat=([^&]*)&lng=([^&]*)")).Select(m => m.Groups[1] + "," + m.Groups[2]));
            Assert.Contains("Foreground updating", activity.debugLog);
            Assert.Equal("", activity.GetDetail("launchArgs"));
        }

        [Fact]
        public void PlainLaunchOpensFireUpUnlessSuppressed()
        {
            MainActivity activity = Launch();
            Assert.Equal(new[] { "https://www.towing.example/tows/fireupapp.html" }, Device.Browsed);
            Assert.Equal("https://www.towing.example/tows/Trackapp_insert.html?ver=1.4.4", WebViewUrl(activity));

            WriteData(2, suppressFireUp: true);
            Launch();
            Assert.Single(Device.Browsed);
        }

        [Fact]
        public void LaunchWithoutLinkResumesUnfinishedCall()
        {
            Launch(Link);
            Device.KillApp();
            Server.Hits.Clear();

            MainActivity resumed = Launch();

            Assert.Equal("https://www.towing.example/tows/Trackapp_insert.html?tokenid=T1&cid=C1&ver=1.4.4", WebViewUrl(resumed));
            Assert.StartsWith("qr=logincompany&tokenid=T1&", Received("logincompany").Single().Query);
            Assert.StartsWith("qr=getcall&tokenid=T1&cid=C1&", Received("getcall").Single().Query);
            Assert.Empty(Device.Browsed);
            Assert.IsType<LocationService>(Device.Services.Single());
        }

        [Fact]
        public void ActivityAndServiceLogsReachReflectAppErrDecoded()
        {
            Launch(Link + "&dbg=1");
            string activityLog = Received("reflectapperr").Single().Log;
            Assert.StartsWith("VERSION-XAMARIN-1.4.4NEWLINE322", activityLog);
            Assert.Contains(": Passed Parameters: tokenid=T1&cid=C1&dbg=1NEWLINE322", activityLog);

            // The service uploads its log once it passes 65534 characters.
            for (int i = 0; i < 1000; i++) {
                Device.PushFix(1, 2);
            }
            Device.Idle();

            Assert.Contains(Received("reflectapperr"), h => h.Log.StartsWith("VERSION-XAMARIN-1.4.4NEWLINE322") && h.Log.Contains(": Telsarix:SERVICE:Lat, Lon: 1,2NEWLINE322"));
        }

        [Theory]
        [InlineData("fr", "FR", "_FRA")]
        [InlineData("es", "MX", "_SPA")]
        public void DeviceLanguagePicksPages(string language, string country, string suffix)
        {
            Device.Locale = new Java.Util.Locale(language, country);

            MainActivity activity = Launch();

            Assert.Equal("https://www.towing.example/tows/fireupapp" + suffix + ".html", Device.Browsed.Single());
            Assert.Equal("https://www.towing.example/tows/Trackapp_insert" + suffix + ".html?ver=1.4.4", WebViewUrl(activity));
        }

        [Theory]
        [InlineData(28, false)]
        [InlineData(22, true)]
        public void WithoutLocationPermissionAsksFromApi23AndStartsNoService(int sdk, bool starts)
        {
            Device.SdkInt = sdk;
            Device.LocationGranted = false;

            Launch(Link);

            Assert.Equal(starts, Device.Services.Any());
            Assert.Equal(starts ? new string[0] : new[] { "android.permission.ACCESS_FINE_LOCATION" }, Device.Asked);
        }
    }
}
