// Stands in for the activation web service: the SOAP proxy ZenmeNex.GarneVo.Active.ActiveService.Service
// that 021's web reference generated for the vendor's licence server. No licence server can be
// reached here, so this stand-in refuses every serial: CheckSerialNo answers 1, which the wizard
// shows as message 60073, and activation and registration are refused as well.
namespace ZenmeNex.GarneVo.Active.ActiveService
{
    public class Service
    {
        // The server's answers to CheckSerialNo: 3 accepts; 1, 2 and 4 are refusals.
        private const int Refused = 1;

        public int CheckSerialNo(string serialNo, string mac, int version, string edition)
        {
            return Refused;
        }

        public int ActiveSerialNo(string serialNo, string mac, int version, string edition)
        {
            return Refused;
        }

        public bool Registration(string serialNo, string firstName, string lastName, string organization,
            string address, string city, string tel, string email, string url, string state, string zip,
            string country, string fax, string title, string mac, int version, string edition)
        {
            return false;
        }
    }
}
