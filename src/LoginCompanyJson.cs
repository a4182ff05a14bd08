/*
 * Receives the JSON body of a logincompany reply once its Status is ACK; LoginCompanyAsync keeps
 * only GuidSecret and encComGUID, and value-type properties reject a JSON null.
 */
namespace Location.Droid
{
    public class LoginCompanyJson
    {
        public string Status { get; set; }
        public string ProcName { get; set; }
        public object ErrorDesc { get; set; }
        /// <summary>
        /// Saved as the comguid preference, which MakeRequest sends as hcid.
        /// </summary>
        public string encComGUID { get; set; }
        /// <summary>
        /// Saved as the secret preference, the key MakeHmac signs with.
        /// </summary>
        public string GuidSecret { get; set; }
        public string encTokenID { get; set; }
        public string CompanyName { get; set; }
        public object encCallGUID { get; set; }
        public object CallTime { get; set; }
        public object ServiceTypes { get; set; }
        public object ServicePlatformTypes { get; set; }
        public object FirstName { get; set; }
        public object LastName { get; set; }
        public int VehicleYear { get; set; }
        public object VehicleMake { get; set; }
        public object VehicleModel { get; set; }
        public object VehicleIDNum { get; set; }
        public object VehicleColour { get; set; }
        public object LocationDisplay { get; set; }
        public float Distance { get; set; }
        public object DistanceUnit { get; set; }
        public int UserGroup { get; set; }
        public object DispatchSMSPhones { get; set; }
        public object DispatchEmails { get; set; }
    }
}
