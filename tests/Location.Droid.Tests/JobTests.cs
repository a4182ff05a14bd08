/*
 * Drives the app end to end against the in-process towing server. Each test launches MainActivity
 * from a link or from the home screen and lets the device go idle. It then checks the activity's
 * stored details, the WebView page, the services and browser opens, and the requests the server
 * kept in Hits. The server rereads its data file on every request, so a WriteData call between
 * steps changes the next answer. Clearing Server.Hits partway through a test limits later
 * assertions to the requests made after that point.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Android;
using Android.Content;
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

            // The page URL keeps tokenid, cid and prv, drops sb and dbg, and appends the app
            // version, while launchArgs keeps the whole query as given.
            Assert.Equal("https://www.towing.example/sandbox/tows/Trackapp_insert.html?tokenid=T1&cid=C1&prv=P1&ver=1.4.4", WebViewUrl(activity));
            Assert.Equal("tokenid=T1&cid=C1&prv=P1&sb=1&dbg=1", activity.GetDetail("launchArgs"));
            // NotEmpty is needed because Assert.All passes on an empty collection; together they
            // require every request, login and getcall included, to use the sandbox path.
            Assert.NotEmpty(Server.Hits);
            Assert.All(Server.Hits, h => Assert.Equal("/sandbox/appserver", h.Path));
        }

        [Fact]
        public void LoginStoresSecretOrClearsLaunchArgsAndUploadsLog()
        {
            MainActivity activity = Launch(Link);
            Assert.Equal("S1", activity.GetDetail("secret"));
            Assert.Equal("COM1", activity.GetDetail("comguid"));
            // A successful login without dbg=1 uploads no log.
            Assert.Empty(Received("reflectapperr"));

            // T9 matches no company, so the server answers ERR; the app clears the stored launch
            // args and uploads its log even without dbg=1.
            MainActivity rejected = Launch("nettelsarixtelsarix://open?tokenid=T9&cid=C1");
            Assert.Equal("", rejected.GetDetail("launchArgs"));
            Assert.StartsWith("VERSION-XAMARIN-1.4.4", Received("reflectapperr").Single().Log);

            // An ACK whose fields don't fit the login reply is reported, and the call is not fetched.
            WriteData(2, change: d => d.Companies[0].Fields = new Dictionary<string, object> { ["VehicleYear"] = null });
            // Clearing here leaves only the third launch's requests to check.
            Server.Hits.Clear();
            Launch(Link + "&dbg=1");
            Assert.Empty(Received("getcall"));
            Assert.Contains(Received("reflectapperr"), h => h.Log.Contains("Login Company Failed To Get Json Response"));
        }

        [Theory]
        [InlineData(4, true)]
        [InlineData(5, false)]
        [InlineData(33, true)]
        [InlineData(35, true)]
        public void GetCallStartsAndBindsServiceOnlyForActiveCall(double status, bool active)
        {
            // The server counts a call as active when its status is below 5 or is 33 or 35, which
            // is the split these cases expect: 4, 33 and 35 active, 5 not.
            WriteData(status);

            MainActivity activity = Launch(Link);

            // The query must start with qr, tokenid, cid and ts in that order, because the server
            // checks the hmac over everything before &hmac=.
            Assert.StartsWith("qr=getcall&tokenid=T1&cid=C1&ts=", Received("getcall").Single().Query);
            Assert.Equal("OP1", activity.GetDetail("operguid"));
            Assert.Equal("1000", activity.GetDetail("cycletime"));
            Assert.Equal(active ? "true" : "", activity.GetDetail("canpost"));
            Assert.Equal(active ? "tokenid=T1&cid=C1" : "", activity.GetDetail("launchArgs"));
            Assert.Equal(active, Device.Services.Any());
            if (active) {
                // The single started service must be the same instance the app exposes as
                // App.Current.LocationService.
                Assert.Same(Device.Services.Single(), App.Current.LocationService);
            }
        }

        [Fact]
        public void GetCallAckThatDoesNotFitIsReportedAndStartsNoService()
        {
            // This is the same unreadable field as in the login test, here placed in the getcall
            // reply.
            WriteData(2, change: d => d.Calls[0].Fields = new Dictionary<string, object> { ["VehicleYear"] = null });

            MainActivity activity = Launch(Link + "&dbg=1");

            Assert.Equal("", activity.GetDetail("canpost"));
            Assert.Empty(Device.Services);
            Assert.Contains(Received("reflectapperr"), h => h.Log.Contains("Get Call Failed To Get Json Response"));
        }

        [Fact]
        public void TrackingPostsOncePerCycleUntilCallIsComplete()
        {
            // A language that writes decimals with a comma still posts them with a point.
            Device.Locale = new Java.Util.Locale("fr", "FR");
            MainActivity activity = Launch(Link + "&dbg=1");

            // With a 1000 ms cycle, the fix 1.5,2 posts and 3,4 arrives inside the same cycle and
            // is dropped. Each Sleep(1100) then lets the next fix through.
            Fix(1.5, 2);
            Fix(3, 4);
            Thread.Sleep(1100);
            Fix(5, 6);
            // Status 7 is neither below 5 nor 33 or 35, so the post of 7,8 gets
            // postoperpos_callcomplete and the fix 9,10 is never posted.
            WriteData(7);
            Thread.Sleep(1100);
            Fix(7, 8);
            Thread.Sleep(1100);
            Fix(9, 10);

            var posts = Received("postoperpos");
            // lat=1.5 under a French locale shows the point is kept; the whole number 2 is sent
            // without a fraction.
            Assert.StartsWith("qr=postoperpos&oid=OP1&cid=C1&lat=1.5&lng=2&", posts[0].Query);
            Assert.Equal(new[] { "1.5,2", "5,6", "7,8" }, posts.Select(h => Regex.Match(h.Query, "lat=([^&]*)&lng=([^&]*)")).Select(m => m.Groups[1] + "," + m.Groups[2]));
            Assert.Contains("Foreground updating", activity.debugLog);
            // Completing the call also clears the stored launch args.
            Assert.Equal("", activity.GetDetail("launchArgs"));
        }

        [Fact]
        public void PlainLaunchOpensFireUpUnlessSuppressed()
        {
            // SuppressFireUp defaults to false, so suppressfireupapp answers ERR with the fire-up
            // URL, and the app opens that URL in the browser.
            MainActivity activity = Launch();
            Assert.Equal(new[] { "https://www.towing.example/tows/fireupapp.html" }, Device.Browsed);
            Assert.Equal("https://www.towing.example/tows/Trackapp_insert.html?ver=1.4.4", WebViewUrl(activity));

            WriteData(2, suppressFireUp: true);
            Launch();
            // Device.Browsed accumulates across launches within one test, so a single entry means
            // the second launch opened nothing.
            Assert.Single(Device.Browsed);

            // On a slow network the screen comes up before the server answers.
            WriteData(2, change: d => d.DelayMs = 3000);
            // Every answer now waits 3000 ms, yet Device.Launch without Idle must return within
            // 2000 ms. After Idle, suppression is off again, so the fire-up page is opened a
            // second time.
            var watch = Stopwatch.StartNew();
            Device.Launch<MainActivity>(new Intent(Intent.ActionMain));
            Assert.InRange(watch.ElapsedMilliseconds, 0, 2000);
            Device.Idle();
            Assert.Equal(2, Device.Browsed.Count);
        }

        [Fact]
        public void LaunchWithoutLinkResumesUnfinishedCall()
        {
            Launch(Link);
            // Killing the app keeps its stored launch args, and the plain launch below reuses
            // them.
            Device.KillApp();
            Server.Hits.Clear();

            MainActivity resumed = Launch();

            Assert.Equal("https://www.towing.example/tows/Trackapp_insert.html?tokenid=T1&cid=C1&ver=1.4.4", WebViewUrl(resumed));
            Assert.StartsWith("qr=logincompany&tokenid=T1&", Received("logincompany").Single().Query);
            Assert.StartsWith("qr=getcall&tokenid=T1&cid=C1&", Received("getcall").Single().Query);
            // Resuming an unfinished call skips the fire-up page.
            Assert.Empty(Device.Browsed);
            Assert.IsType<LocationService>(Device.Services.Single());
        }

        [Fact]
        public void ActivityAndServiceLogsReachReflectAppErrDecoded()
        {
            Launch(Link + "&dbg=1");
            // Log lines are joined by the NEWLINE322 marker, which the server turns back into line
            // breaks only when printing.
            string activityLog = Received("reflectapperr").Single().Log;
            Assert.StartsWith("VERSION-XAMARIN-1.4.4NEWLINE322", activityLog);
            Assert.Contains(": Passed Parameters: tokenid=T1&cid=C1&dbg=1NEWLINE322", activityLog);

            // The service uploads its log once it passes 65534 characters.
            for (int i = 0; i < 1000; i++) {
                // Unlike Fix, PushFix does not wait for the app to go idle, so the single Idle
                // comes after the loop.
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

            // The fire-up page and the insert page both take the same language suffix.
            Assert.Equal("https://www.towing.example/tows/fireupapp" + suffix + ".html", Device.Browsed.Single());
            Assert.Equal("https://www.towing.example/tows/Trackapp_insert" + suffix + ".html?ver=1.4.4", WebViewUrl(activity));
        }

        [Theory]
        [InlineData(28, false, false)]
        [InlineData(22, false, true)]
        [InlineData(28, true, true)]
        public void WithoutLocationPermissionAsksFromApi23AndStartsServiceOnlyOnceGranted(int sdk, bool grantWhenAsked, bool starts)
        {
            // Below API 23 the app asks for nothing and starts the service even though location is
            // not granted. From API 23 it asks for fine location once and starts the service only
            // if the grant comes.
            Device.SdkInt = sdk;
            Device.LocationGranted = false;
            Device.GrantWhenAsked = grantWhenAsked;

            MainActivity activity = Launch(Link + "&dbg=1");
            Fix(1, 2);

            Assert.Equal(starts, Device.Services.Any());
            Assert.Equal(sdk < 23 ? new string[0] : new[] { "android.permission.ACCESS_FINE_LOCATION" }, Device.Asked);
            // "Foreground updating" appears exactly once when the service runs and not at all
            // otherwise.
            Assert.Equal(starts ? 1 : 0, Regex.Matches(activity.debugLog, "Foreground updating").Count);
        }
    }
}
