/*
 * Receives the LocationServiceBinder when the service is bound and hands it to App.Current, which
 * raises LocationServiceConnected.
 */
using Android.Content;
using Android.OS;

namespace Location.Droid.Services
{
    public class LocationServiceConnection : Java.Lang.Object, IServiceConnection
    {
        protected LocationServiceBinder binder;

        public LocationServiceConnection(LocationServiceBinder binder)
        {
            this.binder = binder;
        }

        public void OnServiceConnected(ComponentName name, IBinder service)
        {
            // The binder passed to the constructor is replaced by the one the bound service
            // returns, so OnServiceDisconnected flags that one; a binder of any other type throws
            // InvalidCastException here.
            binder = (LocationServiceBinder)service;
            binder.IsBound = true;
            // App.Current stores the binder's Service before it raises LocationServiceConnected,
            // so handlers can already read App.Current.LocationService.
            App.Current.OnLocationServiceConnected(this, new ServiceConnectedEventArgs { Binder = service });
        }

        public void OnServiceDisconnected(ComponentName name)
        {
            binder.IsBound = false;
        }
    }
}
