/*
 * Stands in for Android's activities, services and application context on this machine: only what
 * the app calls, run on the stand-in's main thread (Device).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
    }

    public enum StartCommandResult
    {
        Sticky = 1
    }

    [Flags]
    public enum StartCommandFlags
    {
        Redelivery = 1,
        Retry = 2
    }

    public class Application : Context
    {
        static readonly Application instance = new Application();

        /// <summary>The application context.</summary>
        public static Context Context
        {
            get { return instance; }
        }
    }

    public abstract class Service : Context
    {
        public virtual void OnCreate()
        {
        }

        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            return StartCommandResult.Sticky;
        }

        public abstract IBinder OnBind(Intent intent);

        public virtual void OnDestroy()
        {
        }
    }

    public class Activity : Context
    {
        readonly Dictionary<int, View> views = new Dictionary<int, View>();

        public Intent Intent { get; set; }

        protected internal virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }

        /// <summary>Reads Resources/layout/NAME.axml, NAME being the layout's constant in the app's Resource.Layout, and keeps the views that it gives an id.</summary>
        public void SetContentView(int layoutResID)
        {
            // Only views with an @+id id are created, each a bare instance of the matching view
            // class or of View, with none of the layout's other attributes applied, where Android
            // inflates the whole tree.
            XDocument layout = LoadPackageXml("Resources", "layout", ResourceName("Layout", layoutResID) + ".axml");
            views.Clear();
            foreach (XElement element in layout.Descendants()) {
                string id = (string)element.Attribute(AndroidXml + "id");
                if (id == null || !id.StartsWith("@+id/")) {
                    continue;
                }
                Type type = typeof(View).Assembly.GetTypes().FirstOrDefault(t => t.Name == element.Name.LocalName && typeof(View).IsAssignableFrom(t)) ?? typeof(View);
                int value = (int)ResourceClass("Id").GetField(id.Substring(5)).GetValue(null);
                views[value] = (View)Activator.CreateInstance(type);
            }
        }

        public T FindViewById<T>(int id) where T : View
        {
            views.TryGetValue(id, out View view);
            return view as T;
        }

        public void RunOnUiThread(Action action)
        {
            if (Device.OnMainThread) {
                action();
            } else {
                Device.Post(action);
            }
        }

        /// <summary>An ActionView intent opens its URL in the browser, which is printed and recorded.</summary>
        public void StartActivity(Intent intent)
        {
            // Any other intent does nothing here, where Android would start the activity it names;
            // a VIEW link is only printed and recorded, and no browser runs.
            if (intent.Action == Intent.ActionView) {
                Console.WriteLine("Device: browser opens " + intent.Data);
                Device.Browsed.Add(intent.Data.ToString());
            }
        }

        Type ResourceClass(string kind)
        {
            return GetType().Assembly.GetTypes().First(t => t.Name == kind && t.DeclaringType != null && t.DeclaringType.Name == "Resource");
        }

        string ResourceName(string kind, int value)
        {
            return ResourceClass(kind).GetFields(BindingFlags.Public | BindingFlags.Static)
                .First(f => f.IsLiteral && (int)f.GetValue(null) == value).Name;
        }
    }
}
