/*
 * WCF client proxy for the Cityworks service contract. Each public method passes its arguments
 * unchanged to the channel that ClientBase builds from the constructor's binding and endpoint,
 * then returns the service's response. Authenticate returns a CWAuthResponse whose Value carries a
 * token. Every other method takes a token string first, and most take a string payload second. An
 * explicit IDisposable implementation lets a using block end the client by aborting a faulted
 * channel and closing a healthy one.
 */
using System;
using TalraRio.Entities.Cityworks;
using System.ServiceModel;


namespace TalraRio.WCF
{
    public class CityworksServerClient : ClientBase<ICityworksServer>, ICityworksServer,IDisposable
    {
        /// <summary>
        /// The binding sets the transport and the address sets the endpoint; ClientBase creates the
        /// channel from them when Channel is first used.
        /// </summary>
        public CityworksServerClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        #region IDisposable Support
        /// <summary>
        /// Because the class redeclares IDisposable, this method replaces ClientBase's own Dispose
        /// for calls made through the interface, such as from a using statement.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (this.State == CommunicationState.Faulted)
            {
                // Close on a faulted channel throws, so Abort is used to tear it down at once
                // without an exception.
                this.Abort();
            }
            else
            {
                // Close waits for pending work to finish and can itself throw, for example on
                // timeout.
                this.Close();
            }
        }
        #endregion


        public CWAuthResponse Authenticate(string login)
        {
            return base.Channel.Authenticate(login);
        }          

        public CWResponse Validate(string Token, string Validate)
        {
            return Channel.Validate(Token,Validate);
        }

        public CWCreateInspectionResponse CreateInspection(string token, string inspection)
        {
            return Channel.CreateInspection(token, inspection);
        }

        public CWCreateWorkOrderResponse CreateWorkOrder(string token, string workOrder)
        {
            return Channel.CreateWorkOrder(token, workOrder);
        }
        public CWUpdateWorkOrderResponse UpdateWorkOrder(string token, string workOrder)
        {
            return Channel.UpdateWorkOrder(token, workOrder);
        }

        /// <summary>
        /// Unlike the other calls, the result is a plain string, not a response object with Value,
        /// Status and Message.
        /// </summary>
        public string CloseWorkOrder(string token, string data)
        {
            return Channel.CloseWorkOrder(token, data);
        }

        public CWGetAllEmployeeResponse GetAllEmployees(string token)
        {
            return Channel.GetAllEmployees(token);
        }

        public CWEntityGroupsResponse GetEntityGroups(string token, string data)
        {
            return Channel.GetEntityGroups(token, data);
        }

        public CWEntityTypesResponse GetEntityTypes(string token, string data)
        {
            return Channel.GetEntityTypes(token, data);
        }

        public CWWorkOrderTemplatesResponse GetWorkOrderTemplates(string token, string data)
        {
            return Channel.GetWorkOrderTemplates(token, data);
        }

        public CWInspectionTemplatesResponse GetInspectionTemplates(string token, string data)
        {
            return Channel.GetInspectionTemplates(token, data);
        }

        public CWWorkOrderSearchResponse SearchWorkOrder(string token, string data)
        {
            return Channel.SearchWorkOrder(token, data);
        }

        public CWGetWorkOrderEntitiesResponse GetWorkOrderEntities(string token, string data)
        {
            return Channel.GetWorkOrderEntities(token, data);
        }

        public CWGetWorkOrderByIdsResponse GetWorkOrderByIds(string token, string data)
        {
            return Channel.GetWorkOrderByIds(token, data);
        }

        public CWGetWorkOrderByIdResponse GetWorkOrderById(string token, string data)
        {
            return Channel.GetWorkOrderById(token, data);
        }

        public CWAddWorkOrderEntitiesResponse AddWorkOrderEntities(string token, string data)
        {
            return Channel.AddWorkOrderEntities(token, data);
        }
    }
}
