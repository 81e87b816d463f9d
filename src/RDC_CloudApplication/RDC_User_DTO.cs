/*
 * Holds a user's email, password and name, the fields the tests post.
 */
namespace Remote_Device_Controller_CloudApp
{
    public class RDC_User_DTO
    {
        public string email { get; set; }
        public string password { get; set; }
        public string name { get; set; }
    }
}
