/*
 * First-pass parse of any reply, reading just Status and ProcName.
 */
namespace Location.Droid
{
    public class UnknownResponse
    {
        public string Status { get; set; }
        public string ProcName { get; set; }

    }
}
