/*
 * Stands in for Google Play Services' location API on this machine: a client connects at once, and
 * the fixes that the device's host pushes (Device.PushFix) reach the listeners registered through
 * connected clients, on the main thread. Nothing is delivered that the host did not push.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Gms.Common.Apis;
using Android.OS;

namespace Android.Gms.Common
{
    public class ConnectionResult : Java.Lang.Object
    {
    }
}

namespace Android.Gms.Common.Apis
{
    public class Api : Java.Lang.Object
    {
    }

    public class GoogleApiClient : Java.Lang.Object
    {
        readonly IConnectionCallbacks callbacks;

        GoogleApiClient(IConnectionCallbacks callbacks)
        {
            this.callbacks = callbacks;
        }

        public bool IsConnected { get; private set; }

        /// <summary>Connects, and calls OnConnected on the main thread once until Disconnect.</summary>
        public void Connect()
        {
            lock (this) {
                if (IsConnected) {
                    return;
                }
                IsConnected = true;
            }
            // Connecting here cannot fail: the failure listener given to the Builder is dropped,
            // and the stub calls OnConnectionSuspended nowhere.
            Device.Post(() => callbacks.OnConnected(null));
        }

        /// <summary>Disconnects; the location requests made through this client end.</summary>
        public void Disconnect()
        {
            lock (this) { IsConnected = false; }
            Android.Gms.Location.LocationServices.Remove(this, null);
        }

        public interface IConnectionCallbacks
        {
            void OnConnected(Bundle connectionHint);
            void OnConnectionSuspended(int cause);
        }

        public interface IOnConnectionFailedListener
        {
            void OnConnectionFailed(Android.Gms.Common.ConnectionResult result);
        }

        public class Builder : Java.Lang.Object
        {
            readonly IConnectionCallbacks callbacks;

            public Builder(Context context, IConnectionCallbacks connectedListener, IOnConnectionFailedListener connectionFailedListener)
            {
                callbacks = connectedListener;
            }

            public Builder AddApi(Api api)
            {
                return this;
            }

            public GoogleApiClient Build()
            {
                return new GoogleApiClient(callbacks);
            }
        }
    }
}

namespace Android.Gms.Location
{
    public interface ILocationListener
    {
        void OnLocationChanged(Android.Locations.Location location);
    }

    public class LocationRequest : Java.Lang.Object
    {
        public const int PriorityHighAccuracy = 100;

        /// <summary>
        /// Priority and both intervals are ignored: fixes arrive only when the host pushes them,
        /// not on a schedule.
        /// </summary>
        public LocationRequest SetPriority(int priority)
        {
            return this;
        }

        public LocationRequest SetInterval(long millis)
        {
            return this;
        }

        public LocationRequest SetFastestInterval(long millis)
        {
            return this;
        }
    }

    public interface IFusedLocationProviderApi
    {
        void RequestLocationUpdates(GoogleApiClient client, LocationRequest request, ILocationListener listener);
        void RemoveLocationUpdates(GoogleApiClient client, ILocationListener listener);
    }

    public static class LocationServices
    {
        static readonly List<(GoogleApiClient Client, ILocationListener Listener)> requests = new List<(GoogleApiClient, ILocationListener)>();

        public static readonly Api API = new Api();
        public static readonly IFusedLocationProviderApi FusedLocationApi = new FusedLocationProvider();

        /// <summary>Ends the requests of the client, of one listener or, with null, of all.</summary>
        internal static void Remove(GoogleApiClient client, ILocationListener listener)
        {
            lock (requests) {
                requests.RemoveAll(r => r.Client == client && (listener == null || r.Listener == listener));
            }
        }

        internal static void Forget()
        {
            lock (requests) { requests.Clear(); }
        }

        internal static void Deliver(double latitude, double longitude)
        {
            List<(GoogleApiClient Client, ILocationListener Listener)> now;
            lock (requests) { now = requests.Where(r => r.Client.IsConnected).ToList(); }
            foreach (var request in now) {
                Device.Post(() => {
                    bool registered;
                    lock (requests) { registered = requests.Contains(request) && request.Client.IsConnected; }
                    if (registered) {
                        request.Listener.OnLocationChanged(new Android.Locations.Location { Latitude = latitude, Longitude = longitude });
                    }
                });
            }
        }

        class FusedLocationProvider : IFusedLocationProviderApi
        {
            /// <summary>
            /// Play Services throws IllegalStateException for a client that is not connected and
            /// SecurityException without location permission, but this records the pair anyway;
            /// fixes reach it only while its client is connected.
            /// </summary>
            public void RequestLocationUpdates(GoogleApiClient client, LocationRequest request, ILocationListener listener)
            {
                lock (requests) {
                    if (!requests.Contains((client, listener))) {
                        requests.Add((client, listener));
                    }
                }
            }

            public void RemoveLocationUpdates(GoogleApiClient client, ILocationListener listener)
            {
                Remove(client, listener);
            }
        }
    }
}
