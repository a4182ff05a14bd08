/*
 * Launcher activity that turns the query of a browsable custom-scheme link into a logged-in call
 * session and starts location tracking, and otherwise tries to send the user to a setup page.
 * OnCreate saves the default server URLs and the link's query in shared preferences. Main reads
 * them back, extracts tokenid, cid, prv, sb and dbg, loads an inset page into the WebView and
 * queues LoginCompanyAsync on the thread pool. LoginCompanyAsync saves the returned secret and
 * company GUID, then calls GetCallAsync, which saves call details and, for an active call status,
 * calls StartService to start and bind LocationService. Every persisted value passes through
 * SaveDetail and GetDetail on one private preferences file, and Bug collects a timestamped
 * debugLog that EmailLog posts to the server.
 */
using System;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Collections.Generic;
using System.Security.Cryptography;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.Locations;
using Android.Net;
using Android.Net.Wifi;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Location.Droid;
using Location.Droid.Services;

using Android.Support.V4.App;
using Android.Support.V4.Content;

using Android.Util;
using Newtonsoft.Json;

namespace Location.Droid {
    [Activity(Label = "Telsarix", Icon = "@drawable/icon", Theme = "@style/SplashTheme", MainLauncher = true, NoHistory = true)]
    [IntentFilter(
        new[] { Intent.ActionView },
        Categories = new[] {
            Intent.CategoryDefault,
            Intent.CategoryBrowsable
        },
        DataScheme = "nettelsarixtelsarix")]
    public partial class MainActivity : Activity {
        // Raw query string of the launch link; Main reloads it from the launchArgs preference, so
        // it can hold the query of an earlier launch.
        public string launchArgs = "";
        // Sent to the server as the ver parameter and written at the head of every posted log.
        public string rtVersion = "1.4.4";
        public string debugLog = "";
        // Appended after the version header and after each debugLog entry to separate entries.
        public string debugNewLine = "NEWLINE322";
        // Master switch: when false, Bug prints nothing and EmailLog never posts, even for errors.
        public bool debugMode = true;
        // Set from the dbg launch argument in Main when arguments are present; with no arguments
        // it keeps this initial true. It controls whether Bug appends to debugLog and whether
        // non-error EmailLog calls post.
        public bool postLogToServer = true;
        // Main rebuilds this with the locale suffix, and CheckFireUp may replace it with a
        // server-supplied ErrorDesc.
        public string FireUpURL = "https://www.towing.example/tows/fireupapp.html";
        // True when the launch query has at least three characters; it picks between the login
        // path and the fire-up path in Main.
        public bool hasArgs;
        // Saves the production server URLs first, so GetDetail has them even without arguments;
        // Main may later switch them to sandbox ones.
        protected override void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);
            SetContentView(Location.Droid.Resource.Layout.Main);
            try {
                SaveDetail("https://www.towing.example/appserver?", "ServerURL");
                SaveDetail("https://www.towing.example/tows/Trackapp_insert" + GetLanguage() + ".html?", "ServerInsetURL");
                // On a plain launcher start Intent.Data is null, so this throws into the catch and
                // the launchArgs preference keeps whatever an earlier launch saved.
                if (this.Intent.Data.QueryParameterNames != null) {
                    Bug("Passed Parameters: " + this.Intent.Data.Query);
                    SaveDetail("", "launchArgs");
                    this.launchArgs = this.Intent.Data.Query;
                    SaveDetail(launchArgs, "launchArgs");
                }
            } catch (Exception ex) {
                Bug("Failed To Get Passed Parameters: " + ex.ToString());
            }
            // Runs on the UI thread; Main pushes the network work to the thread pool.
            Main();
        }

        //----- BEGIN 1 MAIN ROUTINE --------

        public void Main() {
            try {
                // Read from preferences rather than from the field, so a query saved by an earlier
                // launch is reused until a failed login, a failed getcall or an inactive call
                // clears it.
                this.launchArgs = GetDetail("launchArgs");
                // Empties per-call values such as secret, comguid and canpost but keeps
                // launchArgs, both server URLs and dbg, so every run must log in again before
                // requests are signed.
                ClearDetails();
                // A French locale yields fireupapp_FRA.html, a Spanish one fireupapp_SPA.html, and
                // any other fireupapp.html.
                FireUpURL = "https://www.towing.example/tows/fireupapp" + GetLanguage() + ".html";
                WebView browser = FindViewById<WebView>(Location.Droid.Resource.Id.webView);
                browser.Settings.JavaScriptEnabled = true;
                Bug("View Controller Launch Args: " + this.launchArgs);

                //-------- Check For Launch Arguments --------------
                try {
                    // Queries shorter than three characters count as none; a query such as a= has
                    // two and takes the fire-up path.
                    if (launchArgs == "" || launchArgs.Length < 3)
                    {
                        this.hasArgs = false;
                    }
                    else {
                        this.hasArgs = true;
                    }
                } catch (Exception ex) {
                    Bug("Failed To Get Launch Arguments");
                    this.hasArgs = false;
                }

                if (hasArgs == true) {
                    // The match text includes the name, or is empty when absent. For
                    // tokenid=abc&cid=7 this gives &tokenid=abc and later &cid=7, while a missing
                    // tokenid or cid still becomes a bare &.
                    string tokenid = Regex.Match(this.launchArgs, @"tokenid=([^&]*)").ToString();
                    tokenid = "&" + tokenid;
                    Bug("TokenID: " + tokenid);
                    SaveDetail(tokenid, "tokenid");

                    string cid = Regex.Match(this.launchArgs, @"cid=([^&]*)").ToString();
                    cid = "&" + cid;
                    Bug("cid: " + cid);
                    SaveDetail(cid, "cid");

                    // Unlike tokenid and cid, a missing prv stays empty, so it adds nothing to the
                    // login and getcall queries.
                    string prv = Regex.Match(this.launchArgs, @"prv=([^&]*)").ToString();
                    if (prv != "") {
                        prv = "&" + prv;
                    }
                    Bug("prv: " + prv);
                    SaveDetail(prv, "prv");

                    string sb = Regex.Match(this.launchArgs, @"sb=([^&]*)").ToString();
                    // Compares the whole match, so only sb=1 selects the sandbox URLs; sb=10, sb=0
                    // or no sb keeps production.
                    if (sb == "sb=1") {
                        SaveDetail("https://www.towing.example/sandbox/appserver?", "ServerURL");
                        SaveDetail("https://www.towing.example/sandbox/tows/Trackapp_insert" + GetLanguage() + ".html?", "ServerInsetURL");
                    } else {
                        SaveDetail("https://www.towing.example/appserver?", "ServerURL");
                        SaveDetail("https://www.towing.example/tows/Trackapp_insert" + GetLanguage() + ".html?", "ServerInsetURL");
                    }
                    sb = "&" + sb;
                    Bug("sb: " + sb);
                    SaveDetail(sb, "sb");

                    string dbg = Regex.Match(this.launchArgs, @"dbg=([^&]*)").ToString();
                    if (dbg != "") {
                        dbg = dbg.Replace("dbg=", "");
                        Bug("dbg: " + dbg);
                        // After the name is stripped, only 1 turns log posting on and saves 1; any
                        // other value, or no dbg at all, turns it off and saves 0.
                        if (dbg == "1") {
                            Bug("dbg set to 1:" + dbg);
                            SaveDetail("1", "dbg");
                            postLogToServer = true;
                        } else {
                            Bug("dbg set to 0:" + dbg);
                            SaveDetail("0", "dbg");
                            postLogToServer = false;
                        }
                    } else {
                        Bug("dbg was blank:" + dbg);
                        postLogToServer = false;
                        SaveDetail("0", "dbg");
                    }

                    var version = "&ver=" + this.rtVersion;
                    SaveDetail(version, "version");
                    String InsetURL = GetDetail("ServerInsetURL");
                    // The base ends in a question mark, so tokenid drops its & to become the first
                    // parameter, followed by cid, prv and ver, e.g. tokenid=abc&cid=7&ver=1.4.4.
                    InsetURL = InsetURL + tokenid.Replace("&", "") + cid + prv + version;
                    Bug(InsetURL);
                    Bug("Made insetURL");

                    Bug("Made InsetRequest");

                    try {
                        browser.LoadUrl(InsetURL);
                    } catch (Exception ex) {
                        Bug("Failed To Load Webview URL: " + ex.ToString());
                        // A failed page load forces a log post whenever debugMode is on, even if
                        // dbg turned posting off.
                        EmailLog(true);

                    }

                    // Login and getcall run on a thread-pool thread because ServerGetRetrying
                    // blocks and retries every five seconds until ServerGet stops throwing, which
                    // would otherwise hold the UI thread.
                    Bug("Running LoginCompany");
                    //LoginCompany
                    ThreadPool.QueueUserWorkItem(o => LoginCompanyAsync(tokenid, cid, prv));

                } else //-------- Redirect if NO launch args -------
                {

                    Bug("Has No Launch Args, Attempting fireupapp.html");

                    try {
                        //missing arguments, try to set up the app, asking the server off the UI thread
                        ThreadPool.QueueUserWorkItem(o => {
                            try {
                                // CheckFireUp returns false when the server did not ACK or could
                                // not be reached; only then is the fire-up page opened with a view
                                // intent, which hands it to whatever app handles the URI.
                                if (CheckFireUp() == false) {
                                    Bug("Fire Up Yes");
                                    FireUpURL = "https://www.towing.example/tows/fireupapp" + GetLanguage() + ".html";
                                    Android.Net.Uri uri = Android.Net.Uri.Parse(FireUpURL);
                                    var intent = new Intent(Intent.ActionView, uri);
                                    StartActivity(intent);
                                } else {
                                    Bug("Fire Up No");
                                }
                            } catch (Exception ex) {
                                Bug("Failed To Launch Safari: " + ex.ToString());
                            }
                        });

                        var version = "&ver=" + this.rtVersion;
                        SaveDetail(version, "version");
                        String InsetURL = GetDetail("ServerInsetURL");
                        // With no tokenid, version is the first parameter, so it loses its &,
                        // giving for example ver=1.4.4 after the question mark.
                        InsetURL = InsetURL + version.Replace("&", "");
                        Bug(InsetURL);
                        Bug("Made insetURL");

                        Bug("Made InsetRequest");
                        try {
                            browser.LoadUrl(InsetURL);
                        } catch {
                            Bug("Failed To Load Webview URL");
                        }

                    } catch (Exception ex) {
                        Bug("Failed To Launch Safari: " + ex.ToString());
                    }

                }

                // Queued separately, so it can post the log before the login work item has
                // finished logging; EmailLog(false) posts only when both debugMode and
                // postLogToServer are true.
                ThreadPool.QueueUserWorkItem(o => EmailLog(false));

            } catch (Exception ex) {
                Bug("Main Routine Failed: " + ex.ToString());
                EmailLog(true);
            }
        }
        //===========================================================

        private string GetLanguage() {
            // Locale.ToString yields a form like fr_CA. The case-sensitive Contains checks fr
            // before es, so fr_CA gives _FRA, es_MX gives _SPA and en_US gives an empty suffix.
            string lang = Resources.Configuration.Locale.ToString();
            string langSuffix = "";
            Bug("Current Language: " + lang);
            if (lang.Contains("fr")) {
                langSuffix = "_FRA";
            } else if (lang.Contains("es")) {
                langSuffix = "_SPA";
            }

            return langSuffix;
        }
        private string getTimeStamp() {
            try {
                // Builds a 14-digit UTC stamp in year, month, day, hour, minute, second order,
                // with each part after the year padded to two digits, so month 3 becomes 03; any
                // failure returns an empty string.
                DateTime theTime = DateTime.UtcNow;
                var month = theTime.Month.ToString();
                var day = theTime.Day.ToString();
                var hour = theTime.Hour.ToString();
                var minute = theTime.Minute.ToString();
                var second = theTime.Second.ToString();

                if (month.Length < 2)
                    month = "0" + month;

                if (day.Length < 2)
                    day = "0" + day;

                if (hour.Length < 2)
                    hour = "0" + hour;

                if (minute.Length < 2)
                    minute = "0" + minute;

                if (second.Length < 2)
                    second = "0" + second;

                return theTime.Year.ToString() + month + day + hour + minute + second;
            } catch (Exception ex) {
                Bug("Failed To Get TimeStamp" + ex.ToString());
                return "";
            }
        }
        public string MakeHmac(string url) {
            try {
                ASCIIEncoding encoding = new ASCIIEncoding();
                // Keyed by the secret preference, which LoginCompanyAsync saves from the login
                // reply and ClearDetails empties at each Main start.
                byte[] keyByte = encoding.GetBytes(GetDetail("secret"));
                byte[] messageBytes = encoding.GetBytes(url);
                HMACSHA256 hmacsha256 = new HMACSHA256(keyByte);
                byte[] hashmessage = hmacsha256.ComputeHash(messageBytes);

                // Once BitConverter's dashes are removed, the 32-byte digest becomes 64 lowercase
                // hex characters, returned as an &hmac= parameter ready to append. A failure
                // returns an empty string, so MakeRequest then appends no hmac.
                return "&hmac=" + BitConverter.ToString(hashmessage).Replace("-", "").ToLower();
            } catch (Exception ex) {
                Bug("Failed To Get Hmac" + ex.ToString());
                return "";
            }
        }
        public string MakeRequest(string url) {
            try {
                // Signs only the relative query plus ts and hcid (the comguid preference), not the
                // server base. qr=getcall&tokenid=abc becomes qr=getcall&tokenid=abc&ts=…&hcid=…,
                // and its HMAC is appended after the ServerURL prefix is added.
                String newURL = url + "&ts=" + this.getTimeStamp() + "&hcid=" + GetDetail("comguid");
                String hmac = MakeHmac(newURL);
                return GetDetail("ServerURL") + newURL + hmac;
            } catch (Exception ex) {
                Bug("Failed To Make Request Query" + ex.ToString());
                return "";
            }
        }
        public string ServerPost(string log) {
            try {
                using WebClient wc = new WebClient();
                byte[] dataToBePOSTed = Encoding.UTF8.GetBytes(log);
                // Posts the URL-encoded log as UTF-8 to the reflectapperr query on the saved
                // ServerURL and returns the reply body; any failure yields an empty string.
                byte[] result = wc.UploadData(GetDetail("ServerURL") + "qr=reflectapperr", "POST", dataToBePOSTed);
                string str = Encoding.UTF8.GetString(result);
                // Console is used instead of Bug, so posting the log adds nothing to debugLog.
                Console.WriteLine(str);
                return str;
            } catch (Exception ex) {
                Console.WriteLine("Failed To Post To Server:" + ex.ToString());
                return "";
            }
        }

        public void EmailLog(bool isError) {
            // Reads as debugMode and (postLogToServer or isError): errors post whenever debugMode
            // is on, while routine calls post only when posting is also enabled.
            if (debugMode == true && postLogToServer == true || isError == true && debugMode == true) {
                try {
                    // debugLog is not cleared here, so each post sends, after the version header,
                    // everything logged since Bug last cleared it.
                    string myLog = WebUtility.UrlEncode("VERSION-XAMARIN-" + this.rtVersion + this.debugNewLine + this.debugLog);
                    Console.WriteLine("Log To Email: " + myLog);
                    // An empty reply from a failed post deserializes to null, so reading Status
                    // throws into the empty catch and status stays empty.
                    UnknownResponse response = JsonConvert.DeserializeObject<UnknownResponse>(ServerPost(myLog));
                    var status = "";
                    var procName = "";
                    try {
                        status = response.Status.ToString();
                        procName = response.ProcName.ToString();
                    } catch { }
                    Console.WriteLine("Server Response: " + status);
                    Console.WriteLine("Server Response: " + procName);
                    if (status == "ACK") {
                        Console.WriteLine("Email Log Success");
                    }
                } catch (Exception ex) {
                    Console.WriteLine("Failed To Send Email Log");
                }

            }
        }

        //BEGIN GETCALL
        private void WaitForRetry() {
            int delay = 5;
            DateTime endwait = System.DateTime.Now;
            DateTime dayAndTime = System.DateTime.Now;
            endwait = endwait.AddSeconds(delay); //# of sec you wait...
            while (dayAndTime < endwait) {
                // Sleeps about five seconds in total and sleeps again for the remainder if the
                // thread wakes early; it blocks the calling thread throughout.
                Thread.Sleep(endwait - dayAndTime);
                dayAndTime = System.DateTime.Now;
            }
        }
        private string ServerGetRetrying(string query, string failure) {
            // Retries forever at five-second intervals while ServerGet throws. Only exceptions
            // count as failure, so an error reply is returned to the caller like any other.
            while (true) {
                try {
                    return ServerGet(query);
                } catch (Exception ex) {
                    Bug(failure + ", Retrying: " + ex.ToString());
                    this.WaitForRetry();
                }
            }
        }
        public void LoginCompanyAsync(string tokenid, string cid, string prv) {
            string lResponse = "";
            // tokenid already starts with &, giving for example qr=logincompany&tokenid=abc.
            string loginCompanyQuery = "qr=logincompany" + tokenid;
            Bug("logincompany Query: " + loginCompanyQuery);
            lResponse = ServerGetRetrying(loginCompanyQuery, "Login Company Failed");
            Bug("Logincompany Response received");

            // The first pass parses only Status and ProcName. An empty body gives null, and the
            // empty catch leaves lStatus empty, so the else branch runs.
            UnknownResponse lResponseFirstPart = JsonConvert.DeserializeObject<UnknownResponse>(lResponse);
            var lStatus = "";
            var lProcName = "";
            try {
                lStatus = lResponseFirstPart.Status.ToString();
                lProcName = lResponseFirstPart.ProcName.ToString();
            } catch { }
            Bug("Server Response: " + lStatus);
            Bug("Server Response: " + lProcName);

            if (lStatus == "ACK") {
                LoginCompanyJson lResponseJson = null;
                try {
                    lResponseJson = JsonConvert.DeserializeObject<LoginCompanyJson>(lResponse);
                } catch (Exception ex) {
                    Bug("Login Company Failed To Get Json Response: " + ex.Message);
                    EmailLog(true);
                    return;
                }
                // The secret keys MakeHmac and comguid becomes MakeRequest's hcid; both are saved
                // before GetCallAsync runs on this same thread.
                SaveDetail(lResponseJson.GuidSecret, "secret");
                SaveDetail(lResponseJson.encComGUID, "comguid");
                Bug("Login Company Success, Sending GetCall");

                //LoginCompany success, now getcall
                GetCallAsync(tokenid, cid, prv);


                //------------- END CREATE LOGINCOMPANY REQUEST -------------- 
            } else {
                Bug("LoginCompany Did Not Return ACK, Clearing Launch Arguments");
                // Clearing launchArgs makes the next Main take the fire-up path unless a new link
                // brings a query.
                SaveDetail("", "launchArgs"); //empty launch args
                this.EmailLog(true);
            }
        }

        public void GetCallAsync(string tokenid, string cid, string prv) {
            string response = "";
            // The query carries all three arguments, e.g. qr=getcall&tokenid=abc&cid=7 when prv is
            // empty.
            string getcallQuery = "qr=getcall" + tokenid + cid + prv;
            Bug("getcall Query: " + getcallQuery);
            response = ServerGetRetrying(getcallQuery, "Get Call Failed");

            Bug("getcall Response: " + response);
            UnknownResponse responseFirstPart = JsonConvert.DeserializeObject<UnknownResponse>(response);
            var status = "";
            var procName = "";
            try {
                status = responseFirstPart.Status.ToString();
                procName = responseFirstPart.ProcName.ToString();
            } catch { }
            Bug("Server Response: " + status);
            Bug("Server Response: " + procName);


            if (status == "ACK") {
                GetCallJson getCallResponse = null;
                try {
                    getCallResponse = JsonConvert.DeserializeObject<GetCallJson>(response);
                } catch (Exception ex) {
                    Bug("Get Call Failed To Get Json Response: " + ex.Message);
                    EmailLog(true);
                    return;
                }

                SaveDetail(getCallResponse.encOperGUID.ToString(), "operguid");
                SaveDetail(getCallResponse.CycleTime.ToString(), "cycletime");
                float callStatus = getCallResponse.CallStatus;
                Bug("Get Call Success");

                // Statuses below 5, or exactly 33 or 35, count as an active call: 4 sets canpost
                // and starts tracking, while 5 or 34 clears launchArgs instead.
                if (callStatus < 5 || callStatus == 35 || callStatus == 33) {
                    SaveDetail("true", "canpost");
                    Bug("Starting Location Manager");
                    this.StartService();
                } else {
                    Bug("Get Call: Call Status Returned Not in Call, Clearing Launch Arguments");
                    SaveDetail("", "launchArgs"); //empty launch args
                }

            } else {
                Bug("Get Call Did Not Return ACK, Clearing Launch Arguments");
                SaveDetail("", "launchArgs"); //empty launch args
                this.EmailLog(true);
            }
        } //END GETCALL
          //===========================================================

        public void StartService() {
            // Below API 23 no runtime permission is needed, so the service is started and bound at
            // once. From API 23 on, fine location must already be granted, or it is requested.
            if (Android.OS.Build.VERSION.SdkInt < BuildVersionCodes.M) {
                Bug("Calling StartService");
                // Starting before binding keeps the service running on its own; with AutoCreate
                // alone it would live only while bound.
                Android.App.Application.Context.StartService(new Intent(Android.App.Application.Context, typeof(LocationService)));
                this.locationServiceConnection = new LocationServiceConnection(null);
                // Bind to local service.
                Bug("Calling service binding");
                Android.App.Application.Context.BindService(new Intent(Android.App.Application.Context, typeof(LocationService)), locationServiceConnection, Bind.AutoCreate);
                App.Current.LocationServiceConnected -= (object sender, ServiceConnectedEventArgs e) =>
                {
                    Bug("ServiceConnected Event Raised");
                    // notifies us of location changes from the system
                    App.Current.LocationService.LocationChanged += HandleLocationChanged;

                };
                // event handler it will be attached after service is connected.
                App.Current.LocationServiceConnected += (object sender, ServiceConnectedEventArgs e) =>
            {

                Bug("ServiceConnected Event Raised");
                    // notifies us of location changes from the system
                    App.Current.LocationService.LocationChanged += HandleLocationChanged;

            };
                return;
            }

            var requiredPermissions = new List<string> { Android.Manifest.Permission.AccessFineLocation  };
            if (CheckSelfPermission(Android.Manifest.Permission.AccessFineLocation) == Android.Content.PM.Permission.Granted) {
                Bug("Calling StartService");
                Android.App.Application.Context.StartService(new Intent(Android.App.Application.Context, typeof(LocationService)));
                this.locationServiceConnection = new LocationServiceConnection(null);
                // Bind to local service.
                Bug("Calling service binding");
                Android.App.Application.Context.BindService(new Intent(Android.App.Application.Context, typeof(LocationService)), locationServiceConnection, Bind.AutoCreate);
                App.Current.LocationServiceConnected -= (object sender, ServiceConnectedEventArgs e) =>
                {
                    Bug("ServiceConnected Event Raised");
                    // notifies us of location changes from the system
                    App.Current.LocationService.LocationChanged += HandleLocationChanged;

                };
                // event handler it will be attached after service is connected.
                App.Current.LocationServiceConnected += (object sender, ServiceConnectedEventArgs e) =>
                {

                    Bug("ServiceConnected Event Raised");
                    // notifies us of location changes from the system
                    App.Current.LocationService.LocationChanged += HandleLocationChanged;

                };
                return;
            }
            // Uses request code 0; the answer arrives in OnRequestPermissionsResult, which starts
            // and binds the service if the first result is granted.
            ActivityCompat.RequestPermissions(this, requiredPermissions.ToArray(), 0);
        }

        //----- BEGIN 3 HELPER FUNCTIONS ------
        public void Bug(string msg) {
            if (this.debugMode == true) {
                Console.WriteLine(msg);
                if (postLogToServer == true) {
                    // Locked because Bug is called from both the UI thread and thread-pool
                    // threads, and concatenating onto debugLog is not atomic.
                    lock (this) {
                        debugLog = debugLog + this.getTimeStamp() + ": " + msg + this.debugNewLine;
                    }
                    Console.WriteLine("Telsarix:Debug Log Size: " + debugLog.Length.ToString());

                    // Past 65534 characters the log is posted and then emptied whether or not the
                    // post succeeded; posting goes ahead because postLogToServer is true on this
                    // branch.
                    if (this.debugLog.Length > 65534) {
                        Console.WriteLine("Debug Log Too Big, Emailing and clearing");
                        this.EmailLog(false);
                        this.debugLog = "";
                    }
                }
            }
        }
        public void SaveDetail(string value, string name) {
            try {
                // Every key shares one private preferences file. Commit writes synchronously, and
                // a failure is logged and forces a log post.
                ISharedPreferences preferences = Application.Context.GetSharedPreferences("Telsarix", FileCreationMode.Private);
                var editor = preferences.Edit();
                editor.PutString(name, value);
                editor.Commit();

            } catch (Exception ex) {
                Bug("Failed To SaveDetail: " + ex.ToString());
                this.EmailLog(true);
            }
        }
        public string GetDetail(string name) {
            try {
                ISharedPreferences preferences = Application.Context.GetSharedPreferences("Telsarix", FileCreationMode.Private);
                // A missing key and a failure both return an empty string, so callers cannot tell
                // an unset value from an empty one.
                return preferences.GetString(name, "");
            } catch (Exception ex) {
                Bug("Failed To GetDetail: " + ex.ToString());
                this.EmailLog(true);
                return "";
            }
        }
        public void ClearDetails() {
            try {
                SaveDetail("", "tokenid");
                SaveDetail("", "cid");
                SaveDetail("", "prv");
                SaveDetail("", "version");
                SaveDetail("", "secret");
                SaveDetail("", "comguid");
                SaveDetail("", "operguid");
                SaveDetail("", "cycletime");
                SaveDetail("", "canpost");
            } catch (Exception ex) {
                Bug("Failed To ClearDetails: " + ex.ToString());
                this.EmailLog(true);
            }
        }
        // Returns true, meaning the fire-up page is not opened, only when the suppressfireupapp
        // query is ACKed; a network exception or any other status returns false.
        public bool CheckFireUp() {

            string response = "";
            string fireUpQuery = "qr=suppressfireupapp";
            Bug("CheckFireUp Query: " + fireUpQuery);
            try {
                response = ServerGet(fireUpQuery);
            } catch (Exception ex) {
                Bug("CheckFireUp Failed, Assuming false:" + ex.ToString());
                return false;
            }
            Bug("CheckFireUp Response: " + response);
            UnknownResponse responseFirstPart = JsonConvert.DeserializeObject<UnknownResponse>(response);
            var status = "";
            var procName = "";
            try {
                status = responseFirstPart.Status.ToString();
                procName = responseFirstPart.ProcName.ToString();
            } catch { }
            Bug("Server Response: " + status);
            Bug("Server Response: " + procName);
            if (status == "ACK") {
                Bug("CheckFireUp ACK, not trying fire up");
                return true;
            } else {
                Bug("CheckFireUp ERR, FireUpApp Run");
                SuppressFireUpResponse suppressResponse = JsonConvert.DeserializeObject<SuppressFireUpResponse>(response);
                // A null reply or a null ErrorDesc keeps the current FireUpURL.
                this.FireUpURL = suppressResponse?.ErrorDesc ?? this.FireUpURL;
                return false;
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) {
            // Only the first result is checked, matching the single fine-location permission that
            // StartService requests.
            if (grantResults.Length > 0 && grantResults[0] == Permission.Granted) {
                Bug("Calling StartService");
                Android.App.Application.Context.StartService(new Intent(Android.App.Application.Context, typeof(LocationService)));
                this.locationServiceConnection = new LocationServiceConnection(null);
                Android.App.Application.Context.BindService(new Intent(Android.App.Application.Context, typeof(LocationService)), locationServiceConnection, Bind.AutoCreate);
            }
            App.Current.LocationServiceConnected += (object sender, ServiceConnectedEventArgs e) => {
                Bug("ServiceConnected Event Raised");
                // notifies us of location changes from the system
                App.Current.LocationService.LocationChanged += HandleLocationChanged;

            };
        }

        protected override void OnPause() {
            Bug("Location app is moving to background");
            base.OnPause();
        }

        protected override void OnResume() {
            Bug("Location app is moving into foreground");
            base.OnResume();

        }

        protected override void OnDestroy() {
            // The activity is declared NoHistory, so leaving it finishes it; nothing here stops
            // the started LocationService.
            Bug("Location app is becoming inactive");
            base.OnDestroy();

        }

        // Attached to the service's LocationChanged event once App raises
        // LocationServiceConnected.
        public void HandleLocationChanged(object sender, LocationChangedEventArgs e) {
            Bug("Foreground updating");

            RunOnUiThread(() =>
            {
            });
        }

        public void HandleProviderDisabled(object sender, ProviderDisabledEventArgs e) {
            Bug("Location provider disabled event raised");
        }

        public void HandleProviderEnabled(object sender, ProviderEnabledEventArgs e) {
            Bug("Location provider enabled event raised");
        }

        public void HandleStatusChanged(object sender, StatusChangedEventArgs e) {
            Bug("Location status changed, event raised");
        }

        // Replaced with a new connection each time the service is started and bound, and passed to
        // BindService.
        protected LocationServiceConnection locationServiceConnection;
        //===========================================================
    }
}
