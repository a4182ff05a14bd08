/*
 * CheckFireUp reads its ErrorDesc into FireUpURL on a non-ACK reply.
 */
namespace Location.Droid
{
    public class SuppressFireUpResponse
    {
        public string Status { get; set; }
        public string ProcName { get; set; }
        public string ErrorDesc { get; set; }
    }
}
