/*
 * WCF REST contract for calling a Cityworks server through a channel. Each operation maps to a
 * relative URI under the endpoint's base address and reads the JSON response into a response type.
 * Authenticate takes only a data string and GetAllEmployees takes only a token. Every other
 * operation takes both a token and a data string. Bare body style means responses are read as the
 * JSON object itself, not wrapped in an element named after the operation.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace TalraRio.Entities.Cityworks
{
    [ServiceContract]
    public interface ICityworksServer
    {
        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/Authentication/Authenticate?data={data}")]
        CWAuthResponse Authenticate(string data);

        /// <summary>
        /// Validate returns the general CWResponse, while most other operations have a response
        /// class of their own.
        /// </summary>
        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/Authentication/Validate?token={token}&data={data}")]
        CWResponse Validate(string token, string data);

        /// <summary>
        /// Each UriTemplate variable in braces must name a parameter of the method. If it does not,
        /// WCF rejects the contract when the channel or host is built.
        /// </summary>
        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/Entity/Groups?token={token}&data={data}")]
        CWEntityGroupsResponse GetEntityGroups(string token, string data);

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/Entity/Types?token={token}&data={data}")]
        CWEntityTypesResponse GetEntityTypes(string token, string data);

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/WorkOrder/Templates?token={token}&data={data}")]
        CWWorkOrderTemplatesResponse GetWorkOrderTemplates(string token, string data);

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/Inspection/Templates?token={token}&data={data}")]
        CWInspectionTemplatesResponse GetInspectionTemplates(string token, string data);

        /// <summary>
        /// This is the only operation with no data parameter, so the template binds just the token.
        /// </summary>
        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/Employee/All?token={token}")]
        CWGetAllEmployeeResponse GetAllEmployees(string token);

        /// <summary>
        /// The POST operations declare a Json request format, but the UriTemplate binds every
        /// parameter to the query string. No body parameter is left, so the data string travels in
        /// the URL.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/Inspection/Create?token={token}&data={data}")]
        CWCreateInspectionResponse CreateInspection(string token, string data);

        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/WorkOrder/Create?token={token}&data={data}")]
        CWCreateWorkOrderResponse CreateWorkOrder(string token, string data);

        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/WorkOrder/Update?token={token}&data={data}")]
        CWUpdateWorkOrderResponse UpdateWorkOrder(string token, string data);

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/WorkOrder/Search?token={token}&data={data}")]
        CWWorkOrderSearchResponse SearchWorkOrder(string token, string data);

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/WorkOrder/Entities?token={token}&data={data}")]
        CWGetWorkOrderEntitiesResponse GetWorkOrderEntities(string token, string data);

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/WorkOrder/ByIds?token={token}&data={data}")]
        CWGetWorkOrderByIdsResponse GetWorkOrderByIds(string token, string data);

        [OperationContract]
        [WebGet(ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/WorkOrder/ById?token={token}&data={data}")]
        CWGetWorkOrderByIdResponse GetWorkOrderById(string token, string data);

        /// <summary>
        /// Unlike the other operations, the result here is typed as a plain string rather than a
        /// response class.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/WorkOrder/Close?token={token}&data={data}")]
        string CloseWorkOrder(string token, string data);

        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare, UriTemplate = "/WorkOrder/AddEntities?token={token}&data={data}")]
        CWAddWorkOrderEntitiesResponse AddWorkOrderEntities(string token, string data);

    }
}
