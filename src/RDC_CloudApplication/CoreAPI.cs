using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace Remote_Device_Controller_CloudApp
{
    /// <summary>
    /// Each method opens its own context, so an entity returned by one call is not tracked by the
    /// context of another.
    /// </summary>
    public class CoreAPI : ICoreAPI
    {
        /**
         *  This function fetches list of RDC_Users from the database
         */
        public List<RDC_Users> GetAll_RDC_Users()
        {
            RDC_Central_DatacenterEntities db = new RDC_Central_DatacenterEntities();
            List<RDC_Users> objList = db.RDC_Users.ToList();
            return objList;
        }


        /*
         * This function is used to get RDC Users by their email
         */
        public RDC_Users Get_RDC_User(string email)
        {
            List<RDC_Users> objList = GetAll_RDC_Users();
            foreach( RDC_Users user  in objList) {
                // Exact, case-sensitive comparison; if emails repeat, the first user in the list
                // wins.
                if(user.email == email)
                {
                    return user;
                }
            }
            return null;
        }

        /* This function is used to create new RDC User giving the DTO as required parameter */
        public RDC_Users Create_RDC_User(RDC_User_DTO obj)
        {
            RDC_Users user = new RDC_Users();
            user.email = obj.email;
            // Only the salted hash is stored, never the plain password.
            user.password = HashPassword(obj.password);
            user.fullname = obj.name;
            user.registration_date = DateTime.Now.Date;

            RDC_Central_DatacenterEntities db = new RDC_Central_DatacenterEntities();
            db.RDC_Users.Add(user);
            db.SaveChanges();
            return user;
        }

        /**
         * This function deletes RDC User based on their email
         */

        public string Remove_RDC_User(string email)
        {
            // Mono dispatches on the path alone, so the method is checked here too
            if (WebOperationContext.Current.IncomingRequest.Method != "DELETE")
            {
                WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.MethodNotAllowed;
                return null;
            }
            RDC_Central_DatacenterEntities db = new RDC_Central_DatacenterEntities();
            RDC_Users user = Get_RDC_User(email);
            if (user == null)
            {
                return "User not found";
            }
            // The user came from a different context, so it is found again by Id here; Remove
            // needs an entity tracked by db.
            RDC_Users user1 = db.RDC_Users.Find(user.Id);
            db.RDC_Users.Remove(user1);
            db.SaveChanges();
            return "Removed Successfully";
        }


        /*
         * This function updates the RDC user information based on the DTO
         */
        public RDC_Users Update_RDC_User(RDC_User_DTO obj)
        {
            RDC_Central_DatacenterEntities db = new RDC_Central_DatacenterEntities();
            RDC_Users user = Get_RDC_User(obj.email);
            if (user == null)
            {
                return null;
            }
            // Reloaded in this context for the same reason, so SaveChanges picks up the edits.
            RDC_Users user1 = db.RDC_Users.Find(user.Id);
            // The user was found by obj.email, so this leaves the email unchanged; the email
            // cannot be changed through this method.
            user1.email = obj.email;
            user1.password = HashPassword(obj.password);
            user1.fullname = obj.name;
            db.SaveChanges();
            return user1;
        }

        /* This function hashes the password with PBKDF2, the random salt kept before it */
        private static string HashPassword(string password)
        {
            using (Rfc2898DeriveBytes kdf = new Rfc2898DeriveBytes(password, 16, 100000, HashAlgorithmName.SHA256))
            {
                // The stored value is 48 bytes: 16 salt bytes, then 32 derived bytes, so 64 Base64
                // characters. To verify, take the first 16 bytes as salt and repeat with 100000
                // iterations and SHA-256.
                return Convert.ToBase64String(kdf.Salt.Concat(kdf.GetBytes(32)).ToArray());
            }
        }

        public string GetAPIStatus()
        {
            return "Live";
        }

        public void submitResponse(ResponseDTO response)
        {
            RDC_Central_DatacenterEntities db = new RDC_Central_DatacenterEntities();
            Transaction transaction = new Transaction();
            transaction.response = response.response;
            db.Transactions.Add(transaction);
            db.SaveChanges();
        }



        public string GetResponse()
        {
            RDC_Central_DatacenterEntities db = new RDC_Central_DatacenterEntities();
            List<Transaction> transactions = db.Transactions.ToList();
            if (transactions.Count == 0)
            {
                return null;
            }
            // There is no OrderBy, so "last" is the last row in whatever order the database
            // returns them.
            return transactions[transactions.Count - 1].response;
        }
    }
}
