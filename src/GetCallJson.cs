/*
 * Receives the JSON body of a getcall reply; GetCallAsync deserializes it with Newtonsoft.Json
 * only after a first pass has read Status as ACK, and then uses encOperGUID, CycleTime and
 * CallStatus.
 */
namespace Location.Droid
{
    public class GetCallJson
    {
        public string Status { get; set; }
        public string ProcName { get; set; }
        public string ErrorDesc { get; set; }
        /// <summary>
        /// Properties typed object accept any JSON value, including null; Newtonsoft.Json stores
        /// strings and numbers as primitives and nested objects or arrays as JObject or JArray.
        /// </summary>
        public object CallTime { get; set; }
        public object ServiceTypes { get; set; }
        public object ServicePlatformTypes { get; set; }
        public object RSAPCompanyName { get; set; }
        public object RSAPFirstName { get; set; }
        public object RSAPLastName { get; set; }
        public object RSAPPhone { get; set; }
        public object RSAPPlatformType { get; set; }
        /// <summary>
        /// The bool, int and float properties cannot hold null. A JSON null for one of them makes
        /// deserialization throw, which GetCallAsync catches, logs and posts before it returns.
        /// </summary>
        public bool RSAPOnCall { get; set; }
        public float RSAPLat { get; set; }
        public float RSAPLng { get; set; }
        public int VehicleYear { get; set; }
        public object VehicleMake { get; set; }
        public object VehicleModel { get; set; }
        public object VehicleIDNum { get; set; }
        public object VehicleColour { get; set; }
        public bool VehicleHasSparetire { get; set; }
        public object VehicleFuelType { get; set; }
        public object VehicleDriveType { get; set; }
        public int VehicleDutyGrade { get; set; }
        public object VehicleTMDType { get; set; }
        public object VehicleTMDSerial { get; set; }
        public object FirstName { get; set; }
        public object LastName { get; set; }
        public object Phone { get; set; }
        public object PhoneType { get; set; }
        public object DistanceUnit { get; set; }
        public float DistanceFactor { get; set; }
        public object Email { get; set; }
        public object IPAddress { get; set; }
        public int UserGroup { get; set; }
        public float Lat { get; set; }
        public float Lng { get; set; }
        public object Address { get; set; }
        public object Street { get; set; }
        public object City { get; set; }
        public object State { get; set; }
        public object Zip { get; set; }
        public object Country { get; set; }
        public object LocComment { get; set; }
        public object VendorRef { get; set; }
        public object VendorRefDate { get; set; }
        public object DispatchFirstName { get; set; }
        public object DispatchLastName { get; set; }
        public float DestLat { get; set; }
        public float DestLng { get; set; }
        public object DestAddress { get; set; }
        public object Comment { get; set; }
        public int QuoteAmt { get; set; }
        public int PaymentMethod { get; set; }
        public object Currency { get; set; }
        public object CCToken { get; set; }
        public int FeedbackArrivalSpeed { get; set; }
        public int FeedbackCourtesy { get; set; }
        public int FeedbackQuality { get; set; }
        public object FeedbackComment { get; set; }
        public object encCallGUID { get; set; }
        /// <summary>
        /// GetCallAsync treats a value below 5, or exactly 33 or 35, as an active call: 2 starts
        /// tracking, while 5 or 34 clears the saved launch query instead.
        /// </summary>
        public float CallStatus { get; set; }
        public object encUserGUID { get; set; }
        /// <summary>
        /// GetCallAsync saves its ToString text under the operguid preference.
        /// </summary>
        public object encOperGUID { get; set; }
        public object encOperComGUID { get; set; }
        public object encComGUID { get; set; }
        public object encProvGUID { get; set; }
        public int OrderNum { get; set; }
        public object ProviderRef { get; set; }
        /// <summary>
        /// Saved as decimal text under the cycletime preference, so 30 becomes "30".
        /// </summary>
        public int CycleTime { get; set; }
    }


}
