/*
 * Wraps each remote server operation in a typed method. Each method turns a request object into
 * JSON, hands it to a new proxy for ServerAddress and unwraps the reply. Every reply carries a
 * Status, Message and Value. Status "0" returns Value to the caller; any other status becomes an
 * Exception carrying Message. Every method except Authenticate also takes a token string, which
 * the proxy receives separately from the request body.
 */
using TalraRio.Entities.Cityworks;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.Text;
using System.Web.Script.Serialization;

namespace TalraRio.WCF
{
    public class CityworksServerHelper
    {
        #region Properties

        /// <summary>
        /// Cityworks server address
        /// </summary>
        public string ServerAddress { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// The address is only stored here. Each method builds its own proxy from the current
        /// value, so changing ServerAddress affects only later calls.
        /// </summary>
        public CityworksServerHelper(string serverAddress)
        {
            this.ServerAddress = serverAddress;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Authenticate the login and return a token
        /// </summary>
        public CWAuthToken Authenticate(CWLogin login)
        {
            try
            {
                // A new proxy is created for every call; nothing is cached between requests.
                CityworksServerProxy serverProxy = new CityworksServerProxy(this.ServerAddress);

                // Only Authenticate uses JavaScriptSerializer, which writes public properties
                // without regard to data-contract attributes. The other methods use
                // DataContractJsonSerializer.
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                string jsonRequest = serializer.Serialize(login);

                var response = serverProxy.Authenticate(jsonRequest);

                // Any other status, including null, throws an Exception holding only the server's
                // Message text; no status code is kept.
                if (response.Status == "0") return response.Value;

                throw new Exception(response.Message);
            }
            catch (Exception)
            {
                // A bare throw rethrows without resetting the stack trace, so callers see where
                // the failure began.
                throw;
            }
        }

        /// <summary>
        /// Validates a token to be still active
        /// </summary>
        /// <param name="token"></param>
        /// <returns>{ "status":"0", "value":"Success" }</returns>
        public string Validate(string token, CWValidateToken validateToken)
        {
            try
            {
                CityworksServerProxy serverProxy = new CityworksServerProxy(this.ServerAddress);

                JavaScriptSerializer serializer = new JavaScriptSerializer();
                string jsonRequest = serializer.Serialize(validateToken);

                // Returns only the Value part of the reply, not the whole status object.
                var response = serverProxy.Validate(token, jsonRequest);

                if (response.Status == "0") return response.Value;

                throw new Exception(response.Message);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Get list of work order templates
        /// </summary>
        public List<CWWorkOrderTemplateName> GetWorkOrderTemplates(string token, CWWorkOrderTemplates templates)
        {
            try
            {
                CityworksServerProxy serverProxy = new CityworksServerProxy(this.ServerAddress);

                string jsonTemplateRequest = string.Empty;

                // The serializer is built for the argument's runtime type. A null argument fails
                // with NullReferenceException before any request is sent, and a derived type is
                // written with its own members.
                DataContractJsonSerializer serTemplate = new DataContractJsonSerializer(templates.GetType());
                using (var ms = new MemoryStream())
                {
                    serTemplate.WriteObject(ms, templates);

                    jsonTemplateRequest = Encoding.Default.GetString(ms.ToArray());
                }

                // The token travels as its own argument; only the template filter goes in the JSON
                // body.
                var response = serverProxy.GetWorkOrderTemplates(token, jsonTemplateRequest);

                if (response.Status == "0") return response.Value;

                throw new Exception(response.Message);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Get list of inspection templates
        /// </summary>
        public List<CWInspTemplateBase> GetInspectionTemplates(string token, CWInspectionTemplates templates)
        {
            try
            {
                CityworksServerProxy serverProxy = new CityworksServerProxy(this.ServerAddress);

                string jsonTemplateRequest = string.Empty;

                DataContractJsonSerializer serTemplate = new DataContractJsonSerializer(templates.GetType());
                using (var ms = new MemoryStream())
                {
                    serTemplate.WriteObject(ms, templates);

                    jsonTemplateRequest = Encoding.Default.GetString(ms.ToArray());
                }

                var response = serverProxy.GetInspectionTemplates(token, jsonTemplateRequest);

                // Whatever Value holds on status "0", including an empty list or null, is returned
                // as is.
                if (response.Status == "0") return response.Value;

                throw new Exception(response.Message);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Create inspection
        /// </summary>
        public CWInspectionBase CreateInspection(string token, CWInspection inspection)
        {
            try
            {
                CityworksServerProxy serverProxy = new CityworksServerProxy(this.ServerAddress);

                string jsonRequest = string.Empty;

                // As in every method here except Authenticate, the request object is serialized by
                // its runtime type.
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(inspection.GetType());
                using (var ms = new MemoryStream())
                {
                    serializer.WriteObject(ms, inspection);

                    jsonRequest = Encoding.Default.GetString(ms.ToArray());
                }

                var response = serverProxy.CreateInspection(token, jsonRequest);

                // A refused creation returns nothing and surfaces only as the server's Message in
                // a plain Exception.
                if (response.Status == "0") return response.Value;

                throw new Exception(response.Message);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Create work order
        /// </summary>
        public List<CWWorkOrderBase> CreateWorkOrder(string token, CWWorkOrder workOrder)
        {
            try
            {
                CityworksServerProxy serverProxy = new CityworksServerProxy(this.ServerAddress);

                string jsonRequest = string.Empty;

                DataContractJsonSerializer serializer = new DataContractJsonSerializer(workOrder.GetType());
                using (var ms = new MemoryStream())
                {
                    serializer.WriteObject(ms, workOrder);

                    jsonRequest = Encoding.Default.GetString(ms.ToArray());
                }

                // The reply is a list of work orders rather than a single record.
                var response = serverProxy.CreateWorkOrder(token, jsonRequest);

                if (response.Status == "0") return response.Value;

                throw new Exception(response.Message);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Update work order
        /// </summary>
        public CWWorkOrderBase UpdateWorkOrder(string token, CWUpdateWorkOrder workOrder)
        {
            try
            {
                CityworksServerProxy serverProxy = new CityworksServerProxy(this.ServerAddress);

                string jsonRequest = string.Empty;

                DataContractJsonSerializer serializer = new DataContractJsonSerializer(workOrder.GetType());
                using (var ms = new MemoryStream())
                {
                    serializer.WriteObject(ms, workOrder);

                    jsonRequest = Encoding.Default.GetString(ms.ToArray());
                }

                // The update uses its own request type, separate from the create request, and
                // returns a single work order record.
                var response = serverProxy.UpdateWorkOrder(token, jsonRequest);

                if (response.Status == "0") return response.Value;

                throw new Exception(response.Message);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Get all employees
        /// </summary>
        public List<CWEmployeeBase> GetAllEmployees(string token)
        {
            try
            {
                CityworksServerProxy serverProxy = new CityworksServerProxy(this.ServerAddress);

                // Employees are requested with the token only; no request body is serialized.
                var response = serverProxy.GetAllEmployees(token);
                if (response.Status == "0") return response.Value;

                throw new Exception(response.Message);
            }
            catch (Exception)
            {
                throw;
            }
        }
        
        /// <summary>
        /// Get all PWModules
        /// </summary>
        public List<CWPWModule> GetEntityGroups(string token)
        {
            try
            {
                CityworksServerProxy serverProxy = new CityworksServerProxy(this.ServerAddress);

                // This request sends an empty string as its body, while GetAllEmployees sends
                // none.
                var response = serverProxy.GetEntityGroups(token, "");
                if (response.Status == "0") return response.Value;

                throw new Exception(response.Message);
            }
            catch (Exception)
            {
                throw;
            }
        }
        
        /// <summary>
        /// Get all PWEntities
        /// </summary>
        public List<CWPWEntity> GetEntityTypes(string token, CWEntityTypes entityTypes)
        {
            try
            {
                CityworksServerProxy serverProxy = new CityworksServerProxy(this.ServerAddress);

                string query = string.Empty;

                // On a type marked [DataContract], DataContractJsonSerializer writes only
                // [DataMember] members; otherwise it writes public fields and read/write
                // properties. So the request type's attributes decide the JSON field names.
                DataContractJsonSerializer serJson = new DataContractJsonSerializer(entityTypes.GetType());
                using (var ms = new MemoryStream())
                {
                    serJson.WriteObject(ms, entityTypes);

                    query = Encoding.Default.GetString(ms.ToArray());
                }

                var response = serverProxy.GetEntityTypes(token, query);
                if (response.Status == "0") return response.Value;

                throw new Exception(response.Message);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Search for work orders based on specific criteria
        /// </summary>
        public List<string> SearchWorkOrder(string token, CWWorkOrderSearch criteria)
        {
            try
            {
                CityworksServerProxy serverProxy = new CityworksServerProxy(this.ServerAddress);

                string jsonRequest = string.Empty;

                DataContractJsonSerializer serializer = new DataContractJsonSerializer(criteria.GetType());
                using (var ms = new MemoryStream())
                {
                    serializer.WriteObject(ms, criteria);

                    jsonRequest = Encoding.Default.GetString(ms.ToArray());
                }


                // The search returns only strings, not work order records.
                var response = serverProxy.SearchWorkOrder(token, jsonRequest);

                if (response.Status == "0") return response.Value;

                throw new Exception(response.Message);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Get the entities of the given work orders
        /// </summary>
        public List<CWWorkOrderEntity> GetWorkOrderEntities(string token, CWWorkOrderEntities workOrders)
        {
            try
            {
                CityworksServerProxy serverProxy = new CityworksServerProxy(this.ServerAddress);

                string jsonRequest = string.Empty;

                DataContractJsonSerializer serializer = new DataContractJsonSerializer(workOrders.GetType());
                using (var ms = new MemoryStream())
                {
                    serializer.WriteObject(ms, workOrders);

                    jsonRequest = Encoding.Default.GetString(ms.ToArray());
                }


                // ToArray copies the stream's bytes, so they stay valid after the using block
                // disposes the stream.
                var response = serverProxy.GetWorkOrderEntities(token, jsonRequest);

                if (response.Status == "0") return response.Value;

                throw new Exception(response.Message);
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Gets a list of work orders that meat the criteria of work order Ids
        /// </summary>
        public List<CWWorkOrderBase> GetWorkOrderByIds(string token, CWWorkOrderByIds workOrderIds)
        {
            try
            {
                CityworksServerProxy serverProxy = new CityworksServerProxy(this.ServerAddress);

                string jsonRequest = string.Empty;

                DataContractJsonSerializer serializer = new DataContractJsonSerializer(workOrderIds.GetType());
                using (var ms = new MemoryStream())
                {
                    serializer.WriteObject(ms, workOrderIds);

                    jsonRequest = Encoding.Default.GetString(ms.ToArray());
                }

                // Takes a set of IDs and returns a list, where GetWorkOrderById takes one ID and
                // returns one record.
                var response = serverProxy.GetWorkOrderByIds(token, jsonRequest);

                if (response.Status == "0") return response.Value;

                throw new Exception(response.Message);
            }
            catch (Exception)
            {
                throw;
            }
        }


        /// <summary>
        /// Add work order entities
        /// </summary>
        public List<string> AddWorkOrderEntities(string token, CWAddWorkOrderEntities entities)
        {
            try
            {
                CityworksServerProxy serverProxy = new CityworksServerProxy(this.ServerAddress);

                string jsonRequest = string.Empty;

                DataContractJsonSerializer serializer = new DataContractJsonSerializer(entities.GetType());
                using (var ms = new MemoryStream())
                {
                    serializer.WriteObject(ms, entities);

                    jsonRequest = Encoding.Default.GetString(ms.ToArray());
                }

                // The reply is a list of strings rather than entity records.
                var response = serverProxy.AddWorkOrderEntities(token, jsonRequest);

                if (response.Status == "0") return response.Value;

                throw new Exception(response.Message);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Gets a work order based on a work order Id
        /// </summary>
        public CWWorkOrderBase GetWorkOrderById(string token, CWWorkOrderById workOrderId)
        {
            try
            {
                CityworksServerProxy serverProxy = new CityworksServerProxy(this.ServerAddress);

                string jsonRequest = string.Empty;

                DataContractJsonSerializer serializer = new DataContractJsonSerializer(workOrderId.GetType());
                using (var ms = new MemoryStream())
                {
                    serializer.WriteObject(ms, workOrderId);

                    jsonRequest = Encoding.Default.GetString(ms.ToArray());
                }


                // Returns the single work order record for the ID in the request.
                var response = serverProxy.GetWorkOrderById(token, jsonRequest);

                if (response.Status == "0") return response.Value;

                throw new Exception(response.Message);
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
