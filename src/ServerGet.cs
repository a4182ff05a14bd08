/*
 * ServerGet for the activity and the service: sends the query signed by MakeRequest and returns the
 * body; a failure throws, for the callers' catch and retry.
 */
using System.Net;

namespace Location.Droid
{
    public partial class MainActivity
    {
        public string ServerGet(string query)
        {
            using WebClient wc = new WebClient();
            return wc.DownloadString(MakeRequest(query));
        }
    }
}

namespace Location.Droid.Services
{
    public partial class LocationService
    {
        public string ServerGet(string query)
        {
            using WebClient webClient = new WebClient();
            return webClient.DownloadString(MakeRequest(query));
        }
    }
}
