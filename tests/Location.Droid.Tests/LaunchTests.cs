using System.IO;
using System.Linq;
using Android;
using Android.Content;
using Android.Webkit;
using Location.Droid;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Location.Droid.Tests
{
    public class LaunchTests
    {
        [Fact]
        public void PlainLaunchOpensFireUpAndLoadsInsertPage()
        {
            Device.KillApp();
            Device.DataFolder = Directory.CreateTempSubdirectory().FullName;
            Device.Locale = new Java.Util.Locale("en", "US");

            MainActivity activity = Device.Launch<MainActivity>(new Intent(Intent.ActionMain));

            Assert.Equal("https://www.towing.example/tows/fireupapp.html", Device.Browsed.Single());
            Assert.Equal("https://www.towing.example/tows/Trackapp_insert.html?ver=1.4.4", activity.FindViewById<WebView>(Resource.Id.webView).Url);
        }
    }
}
