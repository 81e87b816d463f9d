/*
 * Declares the WCF REST contract that maps URL paths to the service's user, status and response
 * operations, exchanging JSON both ways; the GET routes only read, while the others write through
 * the implementing class.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace Remote_Device_Controller_CloudApp
{
    [ServiceContract]
    public interface ICoreAPI
    {
        [WebGet(UriTemplate = "/GetAllRDCUsers", ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        List<RDC_Users> GetAll_RDC_Users();

        /// <summary>
        /// The {email} segment of the path is bound by name to the email parameter.
        /// </summary>
        [WebGet(UriTemplate = "/GetRDCUser/{email}", ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        RDC_Users Get_RDC_User(string email);

        [WebInvoke(UriTemplate = "/CreateRDCUser", Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        RDC_Users Create_RDC_User(RDC_User_DTO obj);

        /// <summary>
        /// With no Method given, WebInvoke defaults to POST, so an update is sent as a POST with a
        /// JSON body.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/UpdateRDCUser", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        RDC_Users Update_RDC_User(RDC_User_DTO obj);


        [WebInvoke(UriTemplate = "/RemoveRDCUser/{email}", Method = "DELETE", ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        string Remove_RDC_User(string email);

        [WebGet(UriTemplate = "/Status", ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        string GetAPIStatus();

        /// <summary>
        /// Also a POST by default; the void return sends nothing back to the caller.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "/SubmitResponse", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        void submitResponse(ResponseDTO response);

        [WebGet(UriTemplate = "/GetResponse", ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        string GetResponse();

    }
}
