/*
 * Record holding a response string under an integer Id key.
 */
namespace Remote_Device_Controller_CloudApp
{
    public class Transaction
    {
        public int Id { get; set; }
        public string response { get; set; }
    }
}
