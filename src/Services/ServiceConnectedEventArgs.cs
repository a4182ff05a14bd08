/*
 * Event data carrying the IBinder that a service connection handed over.
 */
using Android.Content;
using Android.OS;

namespace Location.Droid.Services
{
	public class ServiceConnectedEventArgs : System.EventArgs
	{
		public IBinder Binder { get; set; }
	}
}
