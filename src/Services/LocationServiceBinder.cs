/*
 * Hands bound clients a direct reference to the running LocationService, so they can call its
 * methods and subscribe to LocationChanged.
 */
using Android.OS;

namespace Location.Droid.Services
{

    public class LocationServiceBinder : Binder
    {
        protected LocationService service;
        public LocationService Service
        {
            get { return service; }
        }

        public bool IsBound { get; set; }

        public LocationServiceBinder(LocationService service)
        {
            this.service = service;
        }
    }
}
