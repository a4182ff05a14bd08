/*
 * Runs a started, bindable Android service that connects to Play Services, receives fused location
 * fixes and, while the stored "canpost" detail is "true", sends the latest coordinates to the
 * server no more often than the stored "cycletime" allows. Connecting the client leads to
 * OnConnected, which requests updates, so every fix arrives in OnLocationChanged, which may call
 * PostOperPos. Settings and credentials go through GetDetail and SaveDetail, which share one
 * preferences file. Requests are signed by MakeRequest and MakeHmac, and every Bug message is
 * appended to an in-memory log that EmailLog uploads through ServerPost.
 */
using Android.App;
using Android.Content;
using Android.Gms.Common.Apis;
using Android.Locations;
using Android.OS;
using String = System.String;
using Android.Gms.Location;
using Android.Gms.Common;
using Android.Net;
using Newtonsoft.Json;
using System.Net;
using System;
using System.Globalization;
using System.Text;
using System.Security.Cryptography;

namespace Location.Droid.Services
{
    [Service]
    public partial class LocationService : Service, GoogleApiClient.IConnectionCallbacks,
            GoogleApiClient.IOnConnectionFailedListener, ILocationListener
    {
        /// <summary>
        /// Raised for every fix before any posting logic runs, so subscribers still see positions
        /// when posting is off or fails; the empty delegate means it can be invoked without a null
        /// check.
        /// </summary>
        public event EventHandler<Android.Locations.LocationChangedEventArgs> LocationChanged = delegate { };
        /// <summary>
        /// Last fix, written in OnLocationChanged and read by PostOperPos.
        /// </summary>
        public double lat;
        public double lng;
        /// <summary>
        /// Time of the last post; the cycle wait is measured from it.
        /// </summary>
        public DateTime oldDate;
        /// <summary>
        /// Set on the first fix seen while posting is allowed, so oldDate is seeded only once.
        /// </summary>
        public bool setTimeCheckOnce;
        /// <summary>
        /// False until the first post, which makes the first allowed fix post without waiting a
        /// full cycle.
        /// </summary>
        public bool doUpdateNowOnce;


        private readonly string logTag = "LocationService";
        private IBinder binder;
        private GoogleApiClient apiClient;
        private LocationRequest locRequest;
        /// <summary>
        /// True while Bug is flushing the log, so a Bug call made during the upload does not start
        /// a second upload.
        /// </summary>
        private bool sendingLog;



        public string rtVersion = "1.4.4";
        public string debugLog = "";
        /// <summary>
        /// Token placed after each log entry in place of a line break.
        /// </summary>
        public string debugNewLine = "NEWLINE322";
        public bool debugMode = true;
        public bool postLogToServer = true;

        public LocationService()
        {

            Bug("Location Service Main Routine Test");

        }

        public override void OnCreate()
        {
            base.OnCreate();
            Bug("OnCreate called in the Location Service");

            // The service itself receives the connection success, failure and location callbacks.
            apiClient = new GoogleApiClient.Builder(this, this, this)
                    .AddApi(LocationServices.API)
                    .Build();
            locRequest = new LocationRequest();

             // Updates start only from OnConnected, once this connection completes.
             apiClient.Connect();
             

            Bug("OnCreate called in the Location Service");
        }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            Bug("LocationService started");

            // From http://developer.android.com/training/location/retrieve-current.html
          
            apiClient.Connect();
            // Sticky lets the system recreate the service after killing it; the Connect call above
            // also re-arms updates if PostOperPos had disconnected the client.
            return StartCommandResult.Sticky;
        }



        public override IBinder OnBind(Intent intent)
        {
            Bug("Client now bound to service");

            // A new binder is created on each bind; it only holds a reference to this service.
            binder = new LocationServiceBinder(this);
            return binder;
        }

        public void StartLocationUpdates()
        {
            // From http://developer.android.com/reference/com/google/android/gms/location/LocationListener.html
           
            locRequest.SetPriority(LocationRequest.PriorityHighAccuracy);
            // Both the requested and the fastest interval are 10000 ms, so fixes arrive about
            // every 10 seconds; how often the server is posted to is throttled separately in
            // OnLocationChanged.
            locRequest.SetFastestInterval(10000);
            locRequest.SetInterval(10000);
            
                try
                {
                    LocationServices.FusedLocationApi.RequestLocationUpdates(
                        apiClient, locRequest, this);

                    Bug("Now sending location updates");
                }
                catch (System.Exception exc)
                {
                    Bug("Error Getting FusedLocationApi: " + exc.ToString());
                }
           
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            // Stops delivery to this listener so no fixes reach a destroyed service, then ends the
            // connection; a client that PostOperPos disconnected, or that never connected, has no
            // updates to remove.
            if (apiClient.IsConnected)
            {
                LocationServices.FusedLocationApi
                    .RemoveLocationUpdates(apiClient, this);
            }
            apiClient.Disconnect();

            Bug("Service has been terminated");
        }

        #region ILocationListener implementation

        public void OnLocationChanged(Android.Locations.Location location)
        {
            LocationChanged(this, new Android.Locations.LocationChangedEventArgs(location));

            try
            {
                lng = location.Longitude;
                lat = location.Latitude;
                Bug("Lat, Lon: " + location.Latitude.ToString() + "," + location.Longitude.ToString());
                
                // Only the exact stored string "true" enables posting; a missing key reads as
                // empty and leaves it off.
                if (GetDetail("canpost") == "true")
                {
                    Bug("Can PostOperPos: true");

                    DateTime currentDate = System.DateTime.Now;

 
                    if(!setTimeCheckOnce)
                    {
                        setTimeCheckOnce = true;
                        oldDate = System.DateTime.Now;
                    }

                    // cycletime is stored in milliseconds: "30000" becomes 30 seconds, so a fix 25
                    // s after the last post is skipped and one at 31 s posts. If cycletime is
                    // empty or not a number, double.Parse throws and the catch below logs it and
                    // uploads the log.
                    if (currentDate.Subtract(oldDate) >= TimeSpan.FromSeconds(double.Parse(GetDetail("cycletime")) / 1000) || !doUpdateNowOnce)
                    {
                        doUpdateNowOnce = true;
                        oldDate = System.DateTime.Now;
                        PostOperPos();

                    }
                   
                }
            }
            catch (System.Exception e)
            {
                Bug("Location Manager Failed To Run Location Updated Handler" + e.ToString());
                // Uploads the log as an error report, which EmailLog sends even when
                // postLogToServer is off.
                EmailLog(true);
            }



        }

        public void PostOperPos()
        {

            string slng = "&lng=" + lng.ToString(CultureInfo.InvariantCulture);
            string slat = "&lat=" + lat.ToString(CultureInfo.InvariantCulture);

            Bug("Lat,Lng For Post: " + slng + ", " + slat);

            // oid is the operguid; the stored cid already begins with "&cid=", so it follows as its own
            // parameter.
            string postPhrase = "qr=postoperpos&oid="
                    + GetDetail("operguid") + GetDetail("cid") + slat + slng;

            string response = "";

            try
            {

                response = ServerGet(postPhrase);
            }
            catch (System.Exception e)
            {
                Bug("Failed To PostOperPos: " + e.ToString());
            }

            Bug("postoperpos Response: " + response);
            // An empty response, as when ServerGet throws, deserializes to null, so the property
            // reads below throw and the catch leaves status and proc empty.
            UnknownResponse responseObj = JsonConvert.DeserializeObject<UnknownResponse>(response);

            string status = "";
            string proc = "";

            try
            {
                status = responseObj.Status.ToString();
                proc = responseObj.ProcName.ToString();
            }
            catch
            {
                // Do Nothing
                // For Some Reason an Error Happens
            }

            Bug("Server Response: " + status);
            Bug("Server Response: " + proc);

            if (status == "ACK")
            {
                // An acknowledgement that the call is complete or cancelled ends tracking: the
                // stored launchArgs is cleared and the Play Services client is disconnected.
                if (proc == "postoperpos_callcomplete" || proc == "postoperpos_cancelcall")
                {
                    Bug("Received Stop From PostoperPos");
                    SaveDetail("", "launchArgs");
                    apiClient.Disconnect();
                }
            }

        }

        public void SaveDetail(string value, string name)
        {
            try
            {
                // Same preference file that GetDetail reads, so values written here are visible to
                // it.
                ISharedPreferences prefs = global::Android.App.Application.Context.GetSharedPreferences("Telsarix", FileCreationMode.Private);
                ISharedPreferencesEditor editor = prefs.Edit();
                editor.PutString(name, value);
                // Apply updates the in-memory preferences at once and writes them to disk in the
                // background.
                editor.Apply();
            }
            catch (System.Exception e)
            {
                Bug("Failed To SaveDetail: " + e.ToString());
                EmailLog(true);
            }
        }

        public void EmailLog(bool isError)
        {
            // Equivalent to debugMode && (postLogToServer || isError): nothing is sent when
            // debugMode is off, and errors are sent even when routine log posting is off.
            if ((debugMode && postLogToServer) || (isError && debugMode))
            {
                try
                {
                    // The version prefix and the whole log are URL-encoded here because ServerPost
                    // places them in a form body without encoding them again.
                    string logValue = WebUtility.UrlEncode("VERSION-XAMARIN-" + rtVersion + debugNewLine + debugLog);
                    System.Console.WriteLine("SERVICE:Log To Email: " + logValue);
                    UnknownResponse responseObj = JsonConvert.DeserializeObject<UnknownResponse>(ServerPost(logValue));

                    string status = "";
                    string proc = "";

                    try
                    {
                        status = responseObj.Status.ToString();
                        proc = responseObj.ProcName.ToString();
                    }
                    catch
                    {
                        // Do Nothing
                        // For Some Reason an Error Happens
                    }

                    System.Console.WriteLine("SERVICE:Server Response: " + status);
                    System.Console.WriteLine("SERVICE:Server Response: " + proc);

                    if (status == "ACK")
                    {
                        System.Console.WriteLine("SERVICE:Email Log Success");
                    }

                }
                catch (System.Exception)
                {
                    System.Console.WriteLine("SERVICE:Failed To Send Email Log");
                }
            }
        }

        public string GetDetail(string name)
        {

            try
            {
                ISharedPreferences prefs = global::Android.App.Application.Context.GetSharedPreferences("Telsarix", FileCreationMode.Private);
                // A missing key and a failed read both return an empty string, so callers cannot
                // tell the two apart.
                return prefs.GetString(name, "");
            }
            catch (System.Exception e)
            {
                Bug("Failed To GetDetail: " + e.ToString());
                EmailLog(true);
                return "";
            }
        }

        public void Bug(string msg)
        {
            if (debugMode)
            {
                msg = "Telsarix:SERVICE:" + msg;

                System.Console.WriteLine(msg);
                if (postLogToServer)
                {
                    // Entries are stored only when both debugMode and postLogToServer are on;
                    // console output needs just debugMode.
                    debugLog = debugLog + getTimeStamp() + ": " + msg + debugNewLine;
                    System.Console.WriteLine("SERVICE:Debug Log Size: " + debugLog.Length);
                    // Once the log passes 65534 characters it is uploaded and then cleared; the
                    // sendingLog check stops Bug calls made on the upload path, such as a
                    // ServerPost failure, from starting a nested upload.
                    if (debugLog.Length > 65534 && !sendingLog)
                    {
                        System.Console.WriteLine("SERVICE:Debug Log Too Big, Emailing and clearing");
                        sendingLog = true;
                        EmailLog(false);
                        sendingLog = false;
                        debugLog = "";
                    }
                }
            }

        }


        /// <summary>
        /// Builds a UTC stamp of the form yyyyMMddHHmmss by left-padding each part to two digits,
        /// so a time of 9:05:07 ends the stamp with 090507.
        /// </summary>
        private String getTimeStamp()
        {
            try
            {
                var now = System.DateTime.UtcNow;
                var Month = now.Month.ToString();
                var Day = now.Day.ToString();
                var Hour = now.Hour.ToString();
                var Minute = now.Minute.ToString();
                var Second = now.Second.ToString();

                if (Month.Length < 2)
                {
                    Month = "0" + Month;
                }

                if (Day.Length < 2)
                {
                    Day = "0" + Day;
                }

                if (Hour.Length < 2)
                {
                    Hour = "0" + Hour;
                }

                if (Minute.Length < 2)
                {
                    Minute = "0" + Minute;
                }

                if (Second.Length < 2)
                {
                    Second = "0" + Second;
                }
                return now.Year.ToString() + Month + Day + Hour + Minute + Second;
            }
            catch (System.Exception e)
            {
                Bug("Failed To GetTimeStamp In LocationManager" + e.ToString());

                return "";
            }

        }

        public string MakeHmac(string url)
        {

            try
            {

                var encoding = new System.Text.ASCIIEncoding();
                // Key and message are encoded as ASCII, so any non-ASCII character in either
                // becomes '?' before hashing, and the server must hash the same bytes for the
                // signature to match.
                byte[] keyBytes = encoding.GetBytes(GetDetail("secret"));
                byte[] messageBytes = encoding.GetBytes(url);
                var cryptographer = new System.Security.Cryptography.HMACSHA256(keyBytes);

                var bytes = cryptographer.ComputeHash(messageBytes);

                // The 32-byte digest becomes 64 lowercase hex characters once the dashes that
                // BitConverter inserts are removed.
                return "&hmac=" + BitConverter.ToString(bytes).Replace("-", "").ToLower();
            }
            catch (System.Exception e)
            {
                Bug("Failed To Make Hmac In LocationManager" + e.ToString());
                return "";
            }

        }

        public string MakeRequest(string url)
        {

            try
            {
                // ts and hcid are appended before signing, so the HMAC covers them; the server URL
                // is prefixed afterwards and is not part of the signed text.
                url = url + "&ts=" + getTimeStamp() + "&hcid=" + GetDetail("comguid");

                string hmac = MakeHmac(url);

                return GetDetail("ServerURL") + url + hmac;
            }
            catch (System.Exception e)
            {
                Bug("Failed To Make Query Request In LocationManager" + e.ToString());
                return "";
            }

        }

        public string ServerPost(string log)
        {
            try
            {

                using WebClient webClient = new WebClient();

                var postValue = "apperr=" + log;

                byte[] postArray = System.Text.Encoding.UTF8.GetBytes(postValue);

                // The query selects the log endpoint; the body is UTF-8 form data whose value
                // EmailLog has already URL-encoded.
                byte[] responseArray = webClient.UploadData(new System.Uri(GetDetail("ServerURL") + "qr=reflectapperr"), "POST", postArray);
                string serverResponse = System.Text.Encoding.UTF8.GetString(responseArray);
                System.Console.WriteLine("SERVICE: " + serverResponse);
                return serverResponse;
             


            }
            catch (System.Exception e)
            {
                // Returns an empty string on failure, which EmailLog treats as a non-ACK response.
                Bug("Failed To Save Detail:" + e.ToString());
                return "";
            }


        }

  

        
        #endregion

        #region GoogleApiClient.IConnectionCallbacks implementation

        public void OnConnected(Bundle bundle)
        {

            // Location requests need a connected client, so they start here rather than in
            // OnCreate.
            StartLocationUpdates(); // This Calls Start Location Updates

            Android.Util.Log.Info(logTag, "Now connected to client");
        }

        public void OnConnectionFailed(ConnectionResult result)
        {
            // Only logged; updates begin only once a later Connect call reaches OnConnected.
            Android.Util.Log.Info("LocationClient", "Connection failed, attempting to reach google play services");
        }

        public void OnConnectionSuspended(int cause)
        {
            // Used If The Client Receives Location Then Loses Reception
            Android.Util.Log.Info(logTag, "Connection suspended");
        }

        #endregion
    }
}
