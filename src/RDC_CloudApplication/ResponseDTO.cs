/*
 * Object with one response string, serialised as {"response": ...}.
 */
namespace Remote_Device_Controller_CloudApp
{
    public class ResponseDTO
    {
        public string response { get; set; }
    }
}
