/*
 * Stands in for Android's OS, net, webkit, view, location, util and runtime types, the support
 * library and Java's base types on this machine: only what the app calls, and for namespaces that
 * the app names and never uses, one type that makes them exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
    }

    public interface IBinder
    {
    }

    public class Binder : Java.Lang.Object, IBinder
    {
    }

    public enum BuildVersionCodes
    {
        M = 23
    }

    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt
            {
                get { return (BuildVersionCodes)Device.SdkInt; }
            }
        }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string text;

        Uri(string text)
        {
            this.text = text;
        }

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        /// <summary>The decoded query, null when there is none.</summary>
        public string Query
        {
            get
            {
                int start = text.IndexOf('?');
                if (start < 0) {
                    return null;
                }
                int end = text.IndexOf('#', start);
                return System.Uri.UnescapeDataString(end < 0 ? text.Substring(start + 1) : text.Substring(start + 1, end - start - 1));
            }
        }

        public ICollection<string> QueryParameterNames
        {
            get
            {
                string query = Query;
                // The names come from the decoded query, so an encoded & or = inside a value
                // splits it here, whereas Android splits the encoded query before decoding each
                // name.
                return query == null ? new List<string>() : query.Split('&').Select(p => p.Split('=')[0]).Distinct().ToList();
            }
        }

        public override string ToString()
        {
            return text;
        }
    }
}

namespace Android.Net.Wifi
{
    public class WifiManager : Java.Lang.Object
    {
    }
}

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
    }
}

namespace Android.Widget
{
    public class LinearLayout : Android.Views.View
    {
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
    }
}

namespace Android.Webkit
{
    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
    }

    /// <summary>Prints and records the URL that it loads: a renderer is not rebuilt.</summary>
    public class WebView : Android.Views.View
    {
        public WebSettings Settings { get; } = new WebSettings();
        public string Url { get; private set; }

        /// <summary>
        /// Nothing is fetched or run, and Settings.JavaScriptEnabled has no effect.
        /// </summary>
        public void LoadUrl(string url)
        {
            Url = url;
            Console.WriteLine("Device: WebView loads " + url);
        }
    }
}

namespace Android.Locations
{
    public class Location : Java.Lang.Object
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public class LocationChangedEventArgs : EventArgs
    {
        public LocationChangedEventArgs(Location location)
        {
            Location = location;
        }
        public Location Location { get; }
    }

    public class ProviderDisabledEventArgs : EventArgs
    {
    }

    public class ProviderEnabledEventArgs : EventArgs
    {
    }

    public class StatusChangedEventArgs : EventArgs
    {
    }
}

namespace Android.Util
{
    public static class Log
    {
        public static int Info(string tag, string msg)
        {
            // Returns 0, where Android's Log.i returns the number of bytes written.
            Console.WriteLine("I/" + tag + ": " + msg);
            return 0;
        }
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.Manifest
{
    public static class Permission
    {
        public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
    }
}

namespace Android.Support.V4.App
{
    public static class ActivityCompat
    {
        /// <summary>The user answers, granting them if the device says so, through the activity's OnRequestPermissionsResult on the main thread.</summary>
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode)
        {
            Console.WriteLine("Device: the app asks for " + string.Join(", ", permissions));
            Device.Asked.AddRange(permissions);
            // Any request grants location when GrantWhenAsked is set, whatever permissions it
            // names; no dialog is shown, and the results still come from CheckSelfPermission, so
            // an undeclared permission is denied.
            Device.LocationGranted |= Device.GrantWhenAsked;
            Device.Post(() => activity.OnRequestPermissionsResult(requestCode, permissions, permissions.Select(activity.CheckSelfPermission).ToArray()));
        }
    }
}

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
    }
}

namespace Java.Lang
{
    public class Object
    {
    }
}

namespace Java.Util
{
    public class Locale : Java.Lang.Object
    {
        readonly string language;
        readonly string country;

        public Locale(string language, string country)
        {
            this.language = language;
            this.country = country;
        }

        /// <summary>The culture's language and region; en_US for the invariant culture.</summary>
        public static Locale FromCulture(System.Globalization.CultureInfo culture)
        {
            string[] parts = (culture.Name == "" ? "en-US" : culture.Name).Split('-');
            return new Locale(parts[0], parts.Length > 1 ? parts[parts.Length - 1] : "");
        }

        public override string ToString()
        {
            return country == "" ? language : language + "_" + country;
        }
    }
}
