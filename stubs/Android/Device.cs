/*
 * Stands in for the Android device on this machine: its main thread, its settings (data folder, SDK
 * level, location permission, locale), its launcher, its GPS and its trusted certificates. What the
 * app would show is printed and recorded: a renderer and a browser are not rebuilt.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;

namespace Android
{
    public static class Device
    {
        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        static readonly Thread mainThread = new Thread(Loop) { IsBackground = true, Name = "main" };
        static readonly Dictionary<string, SharedPreferences> preferences = new Dictionary<string, SharedPreferences>();
        static readonly Dictionary<Type, Service> services = new Dictionary<Type, Service>();
        static int pending;
        static int hostThreads;
        static int startId;
        static string dataFolder = Environment.GetEnvironmentVariable("DEVICE_DATA") ?? Path.Combine(Path.GetTempPath(), "android-device");

        static Device()
        {
            mainThread.Start();
        }

        /// <summary>Where the device keeps the app's data (its shared preferences).</summary>
        public static string DataFolder
        {
            get { return dataFolder; }
            set { lock (preferences) { dataFolder = value; preferences.Clear(); } }
        }
        public static int SdkInt = int.TryParse(Environment.GetEnvironmentVariable("DEVICE_SDK"), out int sdk) ? sdk : 28;
        /// <summary>Whether the app holds ACCESS_FINE_LOCATION: DEVICE_LOCATION unset.</summary>
        public static bool LocationGranted = Environment.GetEnvironmentVariable("DEVICE_LOCATION") == null;
        /// <summary>Whether the user grants the permissions that the app asks for: DEVICE_LOCATION=ask.</summary>
        public static bool GrantWhenAsked = Environment.GetEnvironmentVariable("DEVICE_LOCATION") == "ask";
        static Java.Util.Locale locale = Java.Util.Locale.FromCulture(CultureInfo.CurrentCulture);

        /// <summary>The device's language; the app's culture follows it.</summary>
        public static Java.Util.Locale Locale
        {
            get { return locale; }
            set { locale = value; CultureInfo.DefaultThreadCurrentCulture = new CultureInfo(value.ToString().Replace('_', '-')); }
        }
        /// <summary>The URLs that the browser was opened at.</summary>
        public static readonly List<string> Browsed = new List<string>();
        /// <summary>The permissions that the app asked the user for.</summary>
        public static readonly List<string> Asked = new List<string>();

        public static IEnumerable<Service> Services
        {
            get { lock (services) { return new List<Service>(services.Values); } }
        }

        /// <summary>Trusts the certificate in the PEM file besides the system's, as a user-installed one.</summary>
        public static void TrustCertificate(string pemPath)
        {
            var trusted = X509Certificate2.CreateFromPem(File.ReadAllText(pemPath));
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) =>
                errors == System.Net.Security.SslPolicyErrors.None || (certificate != null && certificate.GetCertHashString() == trusted.GetCertHashString());
        }

        /// <summary>Opens the activity for the intent as the launcher does: creates it, sets its Intent and calls OnCreate on the main thread.</summary>
        public static T Launch<T>(Intent intent) where T : Activity, new()
        {
            hostThreads = BusyThreads();
            T activity = null;
            RunOnMain(() => {
                activity = new T();
                activity.Intent = intent;
                activity.OnCreate(null);
            });
            return activity;
        }

        /// <summary>A GPS fix: every listener registered through a connected client gets it on the main thread.</summary>
        public static void PushFix(double latitude, double longitude)
        {
            Console.WriteLine("Device: GPS fix " + latitude.ToString(CultureInfo.InvariantCulture) + "," + longitude.ToString(CultureInfo.InvariantCulture));
            Android.Gms.Location.LocationServices.Deliver(latitude, longitude);
        }

        /// <summary>Kills the app's process: its services and location requests are gone, its preferences are read again from the data folder.</summary>
        public static void KillApp()
        {
            RunOnMain(() => {
                lock (services) { services.Clear(); }
                lock (preferences) { preferences.Clear(); }
                Android.Gms.Location.LocationServices.Forget();
                Browsed.Clear();
                Asked.Clear();
            });
        }

        /// <summary>Waits until the main thread has nothing left to run and no pool thread is busy but those that the host kept busy when it launched the app, or the timeout passes.</summary>
        public static void Idle(int timeoutMs = 60000)
        {
            var watch = System.Diagnostics.Stopwatch.StartNew();
            int quiet = 0;
            while (quiet < 5 && watch.ElapsedMilliseconds < timeoutMs) {
                Thread.Sleep(10);
                quiet = pending > 0 || ThreadPool.PendingWorkItemCount > 0 || BusyThreads() > hostThreads ? 0 : quiet + 1;
            }
        }

        /// <summary>Pool threads busy with other work than the caller's own.</summary>
        static int BusyThreads()
        {
            ThreadPool.GetAvailableThreads(out int available, out _);
            ThreadPool.GetMaxThreads(out int max, out _);
            return max - available - (Thread.CurrentThread.IsThreadPoolThread ? 1 : 0);
        }

        internal static bool OnMainThread
        {
            get { return Thread.CurrentThread == mainThread; }
        }

        internal static void Post(Action action, int delayMs = 0)
        {
            Interlocked.Increment(ref pending);
            if (delayMs == 0) {
                queue.Add(action);
            } else {
                Task.Delay(delayMs).ContinueWith(t => queue.Add(action));
            }
        }

        internal static void RunOnMain(Action action)
        {
            if (OnMainThread) {
                action();
                return;
            }
            using (var done = new ManualResetEventSlim()) {
                Post(() => { try { action(); } finally { done.Set(); } });
                done.Wait();
            }
        }

        static void Loop()
        {
            foreach (Action action in queue.GetConsumingEnumerable()) {
                try {
                    action();
                } catch (Exception ex) {
                    Console.WriteLine("FATAL EXCEPTION: main: " + ex);
                } finally {
                    Interlocked.Decrement(ref pending);
                }
            }
        }

        internal static SharedPreferences Preferences(string name)
        {
            lock (preferences) {
                if (!preferences.TryGetValue(name, out SharedPreferences found)) {
                    found = new SharedPreferences(Path.Combine(dataFolder, "shared_prefs", name + ".json"));
                    preferences[name] = found;
                }
                return found;
            }
        }

        static Service Create(Type type)
        {
            lock (services) {
                if (services.TryGetValue(type, out Service running)) {
                    return running;
                }
            }
            var service = (Service)Activator.CreateInstance(type);
            lock (services) { services[type] = service; }
            service.OnCreate();
            return service;
        }

        internal static ComponentName StartService(Intent intent)
        {
            Post(() => Create(intent.Component).OnStartCommand(intent, 0, Interlocked.Increment(ref startId)));
            return new ComponentName(intent.Component);
        }

        internal static bool BindService(Intent intent, IServiceConnection connection, Bind flags)
        {
            // The connection comes back after the system's round trip, never inside BindService.
            Post(() => {
                bool running;
                lock (services) { running = services.ContainsKey(intent.Component); }
                if (running || flags.HasFlag(Bind.AutoCreate)) {
                    Service service = Create(intent.Component);
                    connection.OnServiceConnected(new ComponentName(intent.Component), service.OnBind(intent));
                }
            }, 20);
            return true;
        }
    }
}
