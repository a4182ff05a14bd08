using System;
using Location.Droid.Services;

namespace Location.Droid
{
    /// <summary>
    /// The app's single instance: it holds the location service that the last connection handed over
    /// and tells the activity when a connection is made.
    /// </summary>
    public class App
    {
        public static App Current { get; } = new App();

        public event EventHandler<ServiceConnectedEventArgs> LocationServiceConnected = delegate { };

        public LocationService LocationService { get; private set; }

        public void OnLocationServiceConnected(object sender, ServiceConnectedEventArgs e)
        {
            LocationService = ((LocationServiceBinder)e.Binder).Service;
            LocationServiceConnected(sender, e);
        }
    }
}
