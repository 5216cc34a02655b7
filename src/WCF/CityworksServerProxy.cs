/*
 * Calls the asset management REST service through WCF. Each ICityworksServer method builds a fresh
 * client with GetProxy, makes one call, and disposes the client in a using block, so no channel
 * outlives a call. GetProxy aims the client at ServerAddress plus "/Services/AMS/" over
 * WebHttpBinding, switches on transport security for https addresses, and raises the message size
 * limits. Every call forwards the token and a string payload and returns the typed response. Any
 * exception is rethrown unchanged to the caller.
 */
using TalraRio.Entities.Cityworks;
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

namespace TalraRio.WCF
{
    public class CityworksServerProxy : ICityworksServer
    {
        /// <summary>
        /// Read on every call to GetProxy, so changing it affects the next request only.
        /// </summary>
        public String ServerAddress { get; set; }
        public CityworksServerProxy(string serverAddress)
        {
            ServerAddress = serverAddress;
        }

        private CityworksServerClient GetProxy()
        {
            Uri url = new Uri(string.Format("{0}/Services/AMS/", ServerAddress));
            WebHttpBinding binding = new WebHttpBinding();

            if (ServerAddress.StartsWith("https://"))
            {
                binding.Security.Mode = WebHttpSecurityMode.Transport;
            }

            // Raised so large responses, such as full employee lists, are not rejected by the
            // default size limits.
            binding.MaxReceivedMessageSize = int.MaxValue;
            binding.MaxBufferSize = int.MaxValue;
            binding.MaxBufferPoolSize = int.MaxValue;

            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            binding.ReaderQuotas.MaxBytesPerRead = int.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            binding.ReaderQuotas.MaxDepth = int.MaxValue;
            // This later assignment is the one that takes effect, so the final maximum nesting
            // depth is 32.
            binding.ReaderQuotas.MaxDepth = 32;

            // The endpoint carries an SPN identity built from a fixed string, along with the URL.
            EndpointAddress endPoint = new EndpointAddress(url, EndpointIdentity.CreateSpnIdentity("AlmeTro Host"));
            CityworksServerClient client = new CityworksServerClient(binding, endPoint);
            // WebHttpBehavior lets WCF map each contract operation onto an HTTP request for this
            // REST endpoint.
            client.Endpoint.Behaviors.Add(new WebHttpBehavior());
            return client;
        }

        #region ICityworksServer Members

        /// <summary>
        /// Calls the authenticate method on the cityworks server
        /// </summary>
        public CWAuthResponse Authenticate(string login)
        {
            try
            {
                // A new client per call means every method pays the setup cost, but a faulted
                // channel from one call cannot affect the next.
                using (CityworksServerClient client = GetProxy())
                {
                    // The return happens inside the using block, so the client is disposed after
                    // the response has been read.
                    return client.Authenticate(login);
                }
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace, and every method below repeats this
                // pattern.
                throw;
            }
        }

        /// <summary>
        /// Calls the validate method on the cityworks server
        /// </summary>
        public CWResponse Validate(string token, string validate)
        {
            try
            {
                using (CityworksServerClient client = GetProxy())
                {
                    return client.Validate(token, validate);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Calls the create inspection method on the cityworks server
        /// </summary>
        public CWCreateInspectionResponse CreateInspection(string token, string inspection)
        {
            try
            {
                using (CityworksServerClient client = GetProxy())
                {
                    // The inspection is passed as a string payload. Its content is not checked
                    // here and goes to the server as given.
                    return client.CreateInspection(token, inspection);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Calls the create work order method on the cityworks server
        /// </summary>
        public CWCreateWorkOrderResponse CreateWorkOrder(string token, string workOrder)
        {
            try
            {
                using (CityworksServerClient client = GetProxy())
                {
                    return client.CreateWorkOrder(token, workOrder);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Calls the update work order method on the cityworks server
        /// </summary>
        public CWUpdateWorkOrderResponse UpdateWorkOrder(string token, string workOrder)
        {
            try
            {
                using (CityworksServerClient client = GetProxy())
                {
                    return client.UpdateWorkOrder(token, workOrder);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Unlike the other calls, this returns the raw response string rather than a typed
        /// response object.
        /// </summary>
        public string CloseWorkOrder(string token, string data)
        {
            try
            {
                using (CityworksServerClient client = GetProxy())
                {
                    return client.CloseWorkOrder(token, data);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Takes only the token and no payload.
        /// </summary>
        public CWGetAllEmployeeResponse GetAllEmployees(string token)
        {
            try
            {
                using (CityworksServerClient client = GetProxy())
                {
                    return client.GetAllEmployees(token);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public CWEntityGroupsResponse GetEntityGroups(string token, string data)
        {
            try
            {
                using (CityworksServerClient client = GetProxy())
                {
                    return client.GetEntityGroups(token, data);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public CWEntityTypesResponse GetEntityTypes(string token, string data)
        {
            try
            {
                using (CityworksServerClient client = GetProxy())
                {
                    return client.GetEntityTypes(token, data);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public CWWorkOrderTemplatesResponse GetWorkOrderTemplates(string token, string data)
        {
            try
            {
                using (CityworksServerClient client = GetProxy())
                {
                    return client.GetWorkOrderTemplates(token, data);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public CWInspectionTemplatesResponse GetInspectionTemplates(string token, string data)
        {
            try
            {
                using (CityworksServerClient client = GetProxy())
                {
                    return client.GetInspectionTemplates(token, data);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// The search criteria go in data exactly as given, with the same per-call client as every
        /// other method.
        /// </summary>
        public CWWorkOrderSearchResponse SearchWorkOrder(string token, string data)
        {
            try
            {
                using (CityworksServerClient client = GetProxy())
                {
                    return client.SearchWorkOrder(token,data);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public CWGetWorkOrderEntitiesResponse GetWorkOrderEntities(string token, string data)
        {
            try
            {
                using (CityworksServerClient client = GetProxy())
                {
                    return client.GetWorkOrderEntities(token, data);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// GetWorkOrderByIds and GetWorkOrderById are separate operations with different response
        /// types, so the right one must be chosen for one id or several.
        /// </summary>
        public CWGetWorkOrderByIdsResponse GetWorkOrderByIds(string token, string data)
        {
            try
            {
                using (CityworksServerClient client = GetProxy())
                {
                    return client.GetWorkOrderByIds(token, data);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public CWGetWorkOrderByIdResponse GetWorkOrderById(string token, string data)
        {
            try
            {
                using (CityworksServerClient client = GetProxy())
                {
                    return client.GetWorkOrderById(token, data);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Adds entities to a work order on the server using the token and the data string.
        /// </summary>
        public CWAddWorkOrderEntitiesResponse AddWorkOrderEntities(string token, string data)
        {
            try
            {
                using (CityworksServerClient client = GetProxy())
                {
                    return client.AddWorkOrderEntities(token, data);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion
    }
}
