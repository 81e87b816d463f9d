/*
 * User row mapped by the data context and returned as JSON; IgnoreDataMember keeps the password
 * hash out of responses.
 */
using System;
using System.Runtime.Serialization;

namespace Remote_Device_Controller_CloudApp
{
    public class RDC_Users
    {
        public int Id { get; set; }
        public string email { get; set; }
        [IgnoreDataMember]
        public string password { get; set; }
        public string fullname { get; set; }
        public System.DateTime registration_date { get; set; }
    }
}
