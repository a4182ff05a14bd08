/*
 * Stands in for Android's contexts, intents, shared preferences, permissions and configuration on
 * this machine: only what the app calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Xml.Linq;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        internal static readonly XNamespace AndroidXml = "http://schemas.android.com/apk/res/android";

        public Resources Resources { get; } = new Resources();

        /// <summary>
        /// The mode argument is ignored.
        /// </summary>
        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            return Device.Preferences(name);
        }

        public ComponentName StartService(Intent service)
        {
            return Device.StartService(service);
        }

        public bool BindService(Intent service, IServiceConnection conn, Bind flags)
        {
            return Device.BindService(service, conn, flags);
        }

        /// <summary>Granted only for a permission that the app's manifest declares and that the device grants.</summary>
        public Permission CheckSelfPermission(string permission)
        {
            // Below SDK 23 Android grants every declared permission at install, but here the
            // device setting applies whatever Device.SdkInt is; and only ACCESS_FINE_LOCATION
            // depends on that setting, so any other declared permission counts as granted.
            bool declared = LoadPackageXml("Properties", "AndroidManifest.xml").Root.Elements("uses-permission").Any(e => (string)e.Attribute(AndroidXml + "name") == permission);
            bool granted = permission != Android.Manifest.Permission.AccessFineLocation || Device.LocationGranted;
            return declared && granted ? Permission.Granted : Permission.Denied;
        }

        /// <summary>Reads an XML file of the app's package, which lies beside the app's assembly.</summary>
        internal XDocument LoadPackageXml(params string[] path)
        {
            return XDocument.Load(Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), Path.Combine(path)));
        }
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public string Action { get; }
        public Android.Net.Uri Data { get; }
        public Type Component { get; }
    }

    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(Type type)
        {
            ClassName = type.FullName;
        }

        public string ClassName { get; }
    }

    public interface IServiceConnection
    {
        void OnServiceConnected(ComponentName name, IBinder service);
        void OnServiceDisconnected(ComponentName name);
    }

    [Flags]
    public enum Bind
    {
        AutoCreate = 1
    }

    public enum FileCreationMode
    {
        Private = 0
    }

    public interface ISharedPreferences
    {
        ISharedPreferencesEditor Edit();
        string GetString(string key, string defValue);
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        bool Commit();
        void Apply();
    }

    /// <summary>A named store kept as JSON in the device's data folder.</summary>
    class SharedPreferences : ISharedPreferences
    {
        readonly string path;
        readonly Dictionary<string, string> values;

        public SharedPreferences(string path)
        {
            this.path = path;
            values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
        }

        public string GetString(string key, string defValue)
        {
            lock (values) {
                return values.TryGetValue(key, out string value) ? value : defValue;
            }
        }

        public ISharedPreferencesEditor Edit()
        {
            return new Editor(this);
        }

        class Editor : ISharedPreferencesEditor
        {
            readonly SharedPreferences owner;
            readonly Dictionary<string, string> changes = new Dictionary<string, string>();

            public Editor(SharedPreferences owner)
            {
                this.owner = owner;
            }

            public ISharedPreferencesEditor PutString(string key, string value)
            {
                changes[key] = value;
                return this;
            }

            /// <summary>
            /// Always returns true: a failed write throws here, where Android's Commit returns
            /// false.
            /// </summary>
            public bool Commit()
            {
                lock (owner.values) {
                    foreach (var change in changes) {
                        owner.values[change.Key] = change.Value;
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(owner.path));
                    File.WriteAllText(owner.path, JsonSerializer.Serialize(owner.values));
                }
                return true;
            }

            /// <summary>
            /// Writes to disk at once on the calling thread, where Android's Apply updates memory
            /// and writes in the background.
            /// </summary>
            public void Apply()
            {
                Commit();
            }
        }
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        public Configuration Configuration { get; } = new Configuration();
    }

    public class Configuration : Java.Lang.Object
    {
        public Java.Util.Locale Locale
        {
            get { return Device.Locale; }
        }
    }
}
