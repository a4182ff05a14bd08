/*
 * Plays Android's part and no more: opens MainActivity for a link (none: from the home screen),
 * then pushes each line "lat,lng" of standard input to the device as a GPS fix.
 * Options: --data DIR (DEVICE_DATA), --sdk N (DEVICE_SDK), --deny-location (DEVICE_LOCATION=denied),
 * --ask-location (DEVICE_LOCATION=ask: the user grants location when the app asks).
 */
using System;
using System.Globalization;
using System.IO;
using Android;
using Android.Content;
using Location.Droid;

string link = null;
for (int i = 0; i < args.Length; i++) {
    switch (args[i]) {
        case "--data": Device.DataFolder = args[++i]; break;
        case "--sdk": Device.SdkInt = int.Parse(args[++i]); break;
        case "--deny-location": Device.LocationGranted = false; break;
        case "--ask-location": Device.LocationGranted = false; Device.GrantWhenAsked = true; break;
        default: link = args[i]; break;
    }
}

Device.TrustCertificate(Path.Combine(Path.GetTempPath(), "www.towing.example.pem"));
Device.Launch<MainActivity>(link == null ? new Intent(Intent.ActionMain) : new Intent(Intent.ActionView, Android.Net.Uri.Parse(link)));

string line;
while ((line = Console.ReadLine()) != null) {
    string[] fix = line.Split(',');
    if (fix.Length != 2) {
        continue;
    }
    // A fix is pushed once the app has done what it was doing, as a GPS fix comes later than a launch.
    Device.Idle();
    Device.PushFix(double.Parse(fix[0], CultureInfo.InvariantCulture), double.Parse(fix[1], CultureInfo.InvariantCulture));
}
Device.Idle();
