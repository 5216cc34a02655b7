// Stand-in for the Cityworks REST service: serves the project's own ICityworksServer contract on
// http://127.0.0.1:PORT/Services/AMS/ over a small data file (cityworks-data.json). It is not
// Cityworks. Sign-in is not rebuilt: any login with a name and a password gets a new token.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.Text;
using TalraRio.Entities.Cityworks;

namespace TalraRio.StandIns
{
    [DataContract]
    public class CityworksData
    {
        [DataMember]
        public List<CWEmployeeBase> Employees { get; set; }
        [DataMember]
        public List<CWPWModule> EntityGroups { get; set; }
        [DataMember]
        public List<CWPWEntity> EntityTypes { get; set; }
        [DataMember]
        public List<WorkOrderTemplateEntry> WorkOrderTemplates { get; set; }
        [DataMember]
        public List<InspectionTemplateEntry> InspectionTemplates { get; set; }
        [DataMember]
        public List<CWWorkOrderBase> WorkOrders { get; set; }
        [DataMember]
        public List<CWWorkOrderEntity> WorkOrderEntities { get; set; }
    }

    [DataContract]
    public class WorkOrderTemplateEntry
    {
        [DataMember]
        public string EntityType { get; set; }
        [DataMember]
        public CWWorkOrderTemplateName Template { get; set; }
    }

    [DataContract]
    public class InspectionTemplateEntry
    {
        [DataMember]
        public string EntityType { get; set; }
        [DataMember]
        public CWInspTemplateBase Template { get; set; }
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class CityworksService : ICityworksServer
    {
        private readonly CityworksData _data;
        private readonly Dictionary<string, CWAuthToken> _tokens = new Dictionary<string, CWAuthToken>();
        private readonly List<CWInspectionBase> _inspections = new List<CWInspectionBase>();

        public CityworksService(string dataFile)
        {
            // The data file is read only here and never written back. Work orders and entities
            // that are created or changed later live only in this instance's memory, and
            // inspections are never in the file at all, so a restart brings back the file's
            // contents and no inspections. Cityworks, unlike this stub, keeps what it creates in
            // its own database.
            _data = Read<CityworksData>(File.ReadAllText(dataFile));
        }

        private static T Read<T>(string json)
        {
            using (MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(ms);
            }
        }

        /// <summary>
        /// The failure message for an unknown token, or null when the token was issued here.
        /// </summary>
        private string Refused(string token)
        {
            return token != null && _tokens.ContainsKey(token) ? null : "Invalid or expired token.";
        }

        private int NextWorkOrderId()
        {
            return _data.WorkOrders.Select(w => int.Parse(w.WorkOrderId)).DefaultIfEmpty(0).Max() + 1;
        }

        #region Authentication

        public CWAuthResponse Authenticate(string data)
        {
            CWLogin login = Read<CWLogin>(data);
            if (string.IsNullOrEmpty(login.LoginName) || string.IsNullOrEmpty(login.Password))
                return new CWAuthResponse { Status = "1", Message = "A login name and a password are required." };

            string now = DateTime.Now.ToString("s");
            CWAuthToken token = new CWAuthToken { Token = Guid.NewGuid().ToString("N"), LoginName = login.LoginName, Created = now, LastUsed = now, Expires = DateTime.Now.AddHours(8).ToString("s"), TokenId = _tokens.Count + 1 };
            _tokens[token.Token] = token;
            return new CWAuthResponse { Status = "0", Value = token };
        }

        public CWResponse Validate(string token, string data)
        {
            string refused = Refused(Read<CWValidateToken>(data).Token);
            return refused == null ? new CWResponse { Status = "0", Value = "Success" } : new CWResponse { Status = "2", Message = refused };
        }

        #endregion

        #region Look-ups

        public CWEntityGroupsResponse GetEntityGroups(string token, string data)
        {
            string refused = Refused(token);
            return refused == null ? new CWEntityGroupsResponse { Status = "0", Value = _data.EntityGroups } : new CWEntityGroupsResponse { Status = "2", Message = refused };
        }

        public CWEntityTypesResponse GetEntityTypes(string token, string data)
        {
            string refused = Refused(token);
            if (refused != null)
                return new CWEntityTypesResponse { Status = "2", Message = refused };

            CWEntityTypes query = Read<CWEntityTypes>(data);
            List<string> groups = (query.EntityGroups ?? new List<string>()).Concat(new[] { query.EntityGroup }).ToList();
            return new CWEntityTypesResponse { Status = "0", Value = _data.EntityTypes.Where(t => groups.Contains(t.Module)).ToList() };
        }

        public CWWorkOrderTemplatesResponse GetWorkOrderTemplates(string token, string data)
        {
            string refused = Refused(token);
            if (refused != null)
                return new CWWorkOrderTemplatesResponse { Status = "2", Message = refused };

            CWWorkOrderTemplates query = Read<CWWorkOrderTemplates>(data);
            return new CWWorkOrderTemplatesResponse
            {
                Status = "0",
                Value = _data.WorkOrderTemplates.Where(t => t.EntityType == query.EntityType && (query.Category == null || t.Template.WOCategory == query.Category)).Select(t => t.Template).ToList()
            };
        }

        public CWInspectionTemplatesResponse GetInspectionTemplates(string token, string data)
        {
            string refused = Refused(token);
            if (refused != null)
                return new CWInspectionTemplatesResponse { Status = "2", Message = refused };

            string entityType = Read<CWInspectionTemplates>(data).EntityType;
            return new CWInspectionTemplatesResponse { Status = "0", Value = _data.InspectionTemplates.Where(t => t.EntityType == entityType).Select(t => t.Template).ToList() };
        }

        public CWGetAllEmployeeResponse GetAllEmployees(string token)
        {
            string refused = Refused(token);
            return refused == null ? new CWGetAllEmployeeResponse { Status = "0", Value = _data.Employees } : new CWGetAllEmployeeResponse { Status = "2", Message = refused };
        }

        #endregion

        #region Work orders

        public CWWorkOrderSearchResponse SearchWorkOrder(string token, string data)
        {
            string refused = Refused(token);
            if (refused != null)
                return new CWWorkOrderSearchResponse { Status = "2", Message = refused };

            // Filters left out of the request (null lists, a false Closed) match every work order.
            CWWorkOrderSearch criteria = Read<CWWorkOrderSearch>(data);
            IEnumerable<CWWorkOrderBase> found = _data.WorkOrders;
            if (criteria.EntityType != null)
                found = found.Where(w => w.ApplyToEntity == criteria.EntityType);
            if (criteria.Status != null)
                found = found.Where(w => criteria.Status.Contains(w.Status));
            if (criteria.EntityUids != null)
                found = found.Where(w => _data.WorkOrderEntities.Any(e => e.WorkOrderId == w.WorkOrderId && criteria.EntityUids.Contains(e.EntityUid)));
            if (criteria.Closed)
                found = found.Where(w => w.IsClosed);
            return new CWWorkOrderSearchResponse { Status = "0", Value = found.Select(w => w.WorkOrderId).ToList() };
        }

        public CWGetWorkOrderByIdsResponse GetWorkOrderByIds(string token, string data)
        {
            string refused = Refused(token);
            if (refused != null)
                return new CWGetWorkOrderByIdsResponse { Status = "2", Message = refused };

            List<string> ids = Read<CWWorkOrderByIds>(data).WorkOrderIds ?? new List<string>();
            return new CWGetWorkOrderByIdsResponse { Status = "0", Value = _data.WorkOrders.Where(w => ids.Contains(w.WorkOrderId)).ToList() };
        }

        public CWGetWorkOrderByIdResponse GetWorkOrderById(string token, string data)
        {
            string refused = Refused(token);
            if (refused != null)
                return new CWGetWorkOrderByIdResponse { Status = "2", Message = refused };

            string id = Read<CWWorkOrderById>(data).WorkOrderId;
            CWWorkOrderBase workOrder = _data.WorkOrders.FirstOrDefault(w => w.WorkOrderId == id);
            return workOrder != null ? new CWGetWorkOrderByIdResponse { Status = "0", Value = workOrder } : new CWGetWorkOrderByIdResponse { Status = "1", Message = "No work order " + id };
        }

        public CWGetWorkOrderEntitiesResponse GetWorkOrderEntities(string token, string data)
        {
            string refused = Refused(token);
            if (refused != null)
                return new CWGetWorkOrderEntitiesResponse { Status = "2", Message = refused };

            CWWorkOrderEntities query = Read<CWWorkOrderEntities>(data);
            List<string> ids = (query.WorkOrderIds ?? new List<string>()).Concat(new[] { query.WorkOrderId }).ToList();
            return new CWGetWorkOrderEntitiesResponse { Status = "0", Value = _data.WorkOrderEntities.Where(e => ids.Contains(e.WorkOrderId)).ToList() };
        }

        public CWCreateWorkOrderResponse CreateWorkOrder(string token, string data)
        {
            string refused = Refused(token);
            if (refused != null)
                return new CWCreateWorkOrderResponse { Status = "2", Message = refused };

            CWWorkOrder request = Read<CWWorkOrder>(data);
            CWWorkOrderBase workOrder = new CWWorkOrderBase
            {
                WorkOrderId = NextWorkOrderId().ToString(),
                WOTemplateId = request.WOTemplateId,
                ApplyToEntity = request.EntityType,
                Status = request.Status ?? "OPEN",
                Priority = request.Priority,
                InitiateDate = DateTime.Now.ToString("s"),
                InitiatedBy = _tokens[token].LoginName,
                Text1 = request.Text1, Text2 = request.Text2, Text3 = request.Text3, Text4 = request.Text4, Text5 = request.Text5,
                Text6 = request.Text6, Text7 = request.Text7, Text8 = request.Text8, Text9 = request.Text9, Text10 = request.Text10
            };
            _data.WorkOrders.Add(workOrder);
            foreach (CWWorkOrderEntity entity in request.Entities ?? new List<CWWorkOrderEntity>())
            {
                entity.WorkOrderId = workOrder.WorkOrderId;
                _data.WorkOrderEntities.Add(entity);
            }
            return new CWCreateWorkOrderResponse { Status = "0", Value = new List<CWWorkOrderBase> { workOrder } };
        }

        public CWUpdateWorkOrderResponse UpdateWorkOrder(string token, string data)
        {
            string refused = Refused(token);
            if (refused != null)
                return new CWUpdateWorkOrderResponse { Status = "2", Message = refused };

            CWUpdateWorkOrder request = Read<CWUpdateWorkOrder>(data);
            CWWorkOrderBase workOrder = _data.WorkOrders.FirstOrDefault(w => w.WorkOrderId == request.WorkOrderId);
            if (workOrder == null)
                return new CWUpdateWorkOrderResponse { Status = "1", Message = "No work order " + request.WorkOrderId };

            // Only what the request carries is changed.
            workOrder.Status = request.Status ?? workOrder.Status;
            workOrder.Priority = request.Priority ?? workOrder.Priority;
            workOrder.Text1 = request.Text1 ?? workOrder.Text1;
            workOrder.Text2 = request.Text2 ?? workOrder.Text2;
            workOrder.Text3 = request.Text3 ?? workOrder.Text3;
            workOrder.Text4 = request.Text4 ?? workOrder.Text4;
            workOrder.Text5 = request.Text5 ?? workOrder.Text5;
            workOrder.Text6 = request.Text6 ?? workOrder.Text6;
            workOrder.Text7 = request.Text7 ?? workOrder.Text7;
            workOrder.Text8 = request.Text8 ?? workOrder.Text8;
            workOrder.Text9 = request.Text9 ?? workOrder.Text9;
            workOrder.Text10 = request.Text10 ?? workOrder.Text10;
            return new CWUpdateWorkOrderResponse { Status = "0", Value = workOrder };
        }

        /// <summary>
        /// Closes the work orders named in a WorkOrderIds list and answers how many it closed.
        /// </summary>
        public string CloseWorkOrder(string token, string data)
        {
            string refused = Refused(token);
            if (refused != null)
                return refused;

            List<string> ids = Read<CWWorkOrderByIds>(data).WorkOrderIds ?? new List<string>();
            List<CWWorkOrderBase> closing = _data.WorkOrders.Where(w => ids.Contains(w.WorkOrderId)).ToList();
            foreach (CWWorkOrderBase workOrder in closing)
            {
                workOrder.IsClosed = true;
                workOrder.Status = "CLOSED";
                workOrder.DateWOClosed = DateTime.Now.ToString("s");
                workOrder.WOClosedBy = _tokens[token].LoginName;
            }
            return closing.Count.ToString();
        }

        public CWAddWorkOrderEntitiesResponse AddWorkOrderEntities(string token, string data)
        {
            string refused = Refused(token);
            if (refused != null)
                return new CWAddWorkOrderEntitiesResponse { Status = "2", Message = refused };

            CWAddWorkOrderEntities request = Read<CWAddWorkOrderEntities>(data);
            if (!_data.WorkOrders.Any(w => w.WorkOrderId == request.WorkOrderId))
                return new CWAddWorkOrderEntitiesResponse { Status = "1", Message = "No work order " + request.WorkOrderId };
            List<string> uids = request.EntityUids ?? new List<string>();
            foreach (string uid in uids)
            {
                _data.WorkOrderEntities.Add(new CWWorkOrderEntity { WorkOrderId = request.WorkOrderId, EntityType = request.EntityType, EntityUid = uid });
            }
            return new CWAddWorkOrderEntitiesResponse { Status = "0", Value = uids };
        }

        #endregion

        #region Inspections

        public CWCreateInspectionResponse CreateInspection(string token, string data)
        {
            string refused = Refused(token);
            if (refused != null)
                return new CWCreateInspectionResponse { Status = "2", Message = refused };

            CWInspection request = Read<CWInspection>(data);
            CWInspectionBase inspection = new CWInspectionBase
            {
                InspectionId = _inspections.Count + 1,
                InspTemplateId = request.InspTemplateId,
                EntityType = request.EntityType,
                EntityUid = request.Entity == null ? null : request.Entity.EntityUid,
                Status = "OPEN",
                InitiateDate = DateTime.Now.ToString("s"),
                InitiatedBy = _tokens[token].LoginName,
                Text1 = request.Text1, Text2 = request.Text2, Text3 = request.Text3, Text4 = request.Text4, Text5 = request.Text5,
                Text6 = request.Text6, Text7 = request.Text7, Text8 = request.Text8, Text9 = request.Text9, Text10 = request.Text10
            };
            _inspections.Add(inspection);
            return new CWCreateInspectionResponse { Status = "0", Value = inspection };
        }

        #endregion
    }
}
