// The host service stand-in's operations: connections, sync settings, logs and AMS mappings held in
// memory; asset and inspection data read through ITDBMethods from the named connection's database.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.ServiceModel;
using TalraRio.Entities.Accela;
using TalraRio.Entities.AlmeTroHost;
using TalraRio.Entities.AMS;
using TalraRio.Entities.Interim;
using TalraRio.Entities.ITDB;
using TalraRio.Entities.Lucity;
using TalraRio.Entities.Sync;
using TalraRio.Entities.ViewIT;

namespace TalraRio.StandIns
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class HostService : IAlmeTroHost
    {
        private readonly object _lock = new object();
        private readonly string _logFolder;
        private readonly List<ITDBConnection> _connections = new List<ITDBConnection>();
        private readonly Dictionary<string, AMSMappingModel> _amsMappings = new Dictionary<string, AMSMappingModel>();
        private readonly Dictionary<string, InterimMappingModel> _interimMappings = new Dictionary<string, InterimMappingModel>();
        private SyncSettings _syncSettings = new SyncSettings();
        private bool _mergeInProcess;

        public HostService(string logFolder)
        {
            _logFolder = logFolder;
        }

        #region Connections

        private ITDBConnection Find(string connectionName)
        {
            lock (_lock)
            {
                return _connections.FirstOrDefault(c => c.connectionName == connectionName);
            }
        }

        /// <summary>
        /// A copy of the named connection whose connection string carries the clear password.
        /// </summary>
        private ITDBConnection Open(string connectionName)
        {
            ITDBConnection held = Find(connectionName);
            if (held == null)
                throw new FaultException("No connection named " + connectionName);
            return new ITDBConnection { connectionName = held.connectionName, dbType = held.dbType, dbName = held.dbName, connectionString = DBConnectionFactory.DecryptDBConnectionString(held.connectionString) };
        }

        public List<string> GetConnectionList()
        {
            lock (_lock)
            {
                return _connections.Select(c => c.connectionName).ToList();
            }
        }

        public List<ITDBConnection> GetConnections()
        {
            lock (_lock)
            {
                return _connections.ToList();
            }
        }

        public bool AddConnection(ITDBConnection newConnection)
        {
            lock (_lock)
            {
                if (Find(newConnection.connectionName) != null)
                    return false;
                _connections.Add(newConnection);
                return true;
            }
        }

        public bool DeleteConnection(string connectionName)
        {
            lock (_lock)
            {
                return _connections.Remove(Find(connectionName));
            }
        }

        public bool ModifyConnection(ITDBConnection updatedConnection)
        {
            lock (_lock)
            {
                int index = _connections.IndexOf(Find(updatedConnection.connectionName));
                if (index < 0)
                    return false;
                _connections[index] = updatedConnection;
                return true;
            }
        }

        public bool ConnectionExists(string connectionName)
        {
            return Find(connectionName) != null;
        }

        public Dictionary<string, string> GetFieldList(string connectionName, string tableName)
        {
            ITDBConnection itCon = Open(connectionName);
            Dictionary<string, string> fields = new Dictionary<string, string>();
            using (DbConnection con = DBConnectionFactory.CreateDBConnection(itCon.dbType, itCon.connectionString))
            {
                con.Open();
                string query = "SELECT Field_Name, Field_Alias FROM T_Field WHERE Table_Name = @table ORDER BY Order_Num";
                using (DbDataReader reader = DBActions.ExecuteReader(con, query, new Dictionary<string, object> { { "@table", tableName } }))
                {
                    while (reader.Read())
                    {
                        fields[reader["Field_Name"].ToString()] = reader["Field_Alias"].ToString();
                    }
                }
            }
            return fields;
        }

        public ITDBConnection CreateSQLConnection(string dbAlias, string dbName, string dbServer, string dbUser, string dbPass)
        {
            return new ITDBHelper().CreateITDBConnection(dbAlias, dbName, dbServer, dbUser, dbPass, true);
        }

        public ITDBConnection CreateAccessConnection(string dbAlias, string dbName)
        {
            return new ITDBHelper().CreateITDBConnection(dbAlias, dbName, false);
        }

        #endregion

        #region Viewer

        public DataTable GetAssetRecords(List<Dictionary<string, string>> searchCriteria, ITAssetType assetType, string connectionName)
        {
            return new ITDBMethods().GetAssetRecords(searchCriteria, Open(connectionName), assetType);
        }

        public DataTable GetInspRecords(int assetID, ITAssetType assetType, string connectionName)
        {
            return new ITDBMethods().GetInspectionRecords(assetID, Open(connectionName), assetType);
        }

        public DataSet GetInspection(int inspID, ITAssetType assetType, string connectionName)
        {
            return new ITDBMethods().GetInspection(inspID, Open(connectionName), assetType);
        }

        #endregion

        #region Sync

        public SyncSettings GetSyncSettings()
        {
            lock (_lock)
            {
                return _syncSettings;
            }
        }

        public void SaveSyncSettings(SyncSettings settings)
        {
            lock (_lock)
            {
                _syncSettings = settings;
            }
        }

        public bool GetMergeInProcess()
        {
            return _mergeInProcess;
        }

        public void SetMergeInProcess(bool value)
        {
            _mergeInProcess = value;
        }

        public bool LogMergeResults(List<string> mergeResults, List<string> errorResults, string logName)
        {
            Directory.CreateDirectory(_logFolder);
            File.WriteAllLines(Path.Combine(_logFolder, logName + ".log"), mergeResults.Concat(errorResults));
            return true;
        }

        #endregion

        #region AMS

        public bool AddAMSConnection(AMSConnection con)
        {
            lock (_lock)
            {
                if (_amsMappings.ContainsKey(con.AMSDBName))
                    return false;
                _amsMappings[con.AMSDBName] = ToMapping(con, Guid.NewGuid().ToString());
                return true;
            }
        }

        public bool ModifyAMSConnection(AMSConnection con)
        {
            lock (_lock)
            {
                AMSMappingModel held;
                if (!_amsMappings.TryGetValue(con.AMSDBName, out held))
                    return false;
                _amsMappings[con.AMSDBName] = ToMapping(con, held.MappingConfigID);
                return true;
            }
        }

        private static AMSMappingModel ToMapping(AMSConnection con, string mappingConfigID)
        {
            return new AMSMappingModel
            {
                MappingConfigID = mappingConfigID,
                AMSType = con.AMSType,
                ITDBName = con.ITDBName,
                AMSDBName = con.AMSDBName,
                IntegrationMap = con.Mapping,
                CWEntityType = con.CWEntityType,
                CWTemplateID = con.CWTemplateID,
                CWEntityGroup = con.CWEntityGroup,
                CWUploadInsp = con.CWUploadInsp,
                CWDBConString = con.CWDBConString,
                AutoCreateWO = con.AutoCreateWO,
                AddViewITURL = con.AddViewITURL,
                ViewITURL = con.ViewITURL,
                CustomURLField = con.CustomURLField,
                AccToken = con.AccToken,
                AccRefreshToken = con.AccRefreshToken,
                AccTokenType = con.AccTokenType,
                AccScope = con.AccScope,
                AccTokenExpiration = con.AccTokenExpiration,
                LucityFieldType = con.LucityFieldType,
                LucityCategoryCode = con.LucityCategoryCode,
                LucityMainTask = con.LucityMainTask
            };
        }

        public bool DeleteAMSConnection(string amsDB)
        {
            lock (_lock)
            {
                return _amsMappings.Remove(amsDB);
            }
        }

        public AMSMappingModel GetAMSConnection(string amsDB)
        {
            lock (_lock)
            {
                AMSMappingModel mapping;
                _amsMappings.TryGetValue(amsDB, out mapping);
                return mapping;
            }
        }

        public List<AMSMappingModel> GetAMSConnections()
        {
            lock (_lock)
            {
                return _amsMappings.Values.ToList();
            }
        }

        private AMSMappingModel MappingFor(string itDB)
        {
            lock (_lock)
            {
                return _amsMappings.Values.FirstOrDefault(m => m.ITDBName == itDB);
            }
        }

        public bool AMSSyncConfigured(string itDB)
        {
            return MappingFor(itDB) != null;
        }

        public LucitySyncModel GetLucitySyncModel(string itDB)
        {
            AMSMappingModel mapping = MappingFor(itDB);
            if (mapping == null)
                return null;
            SyncSettings settings = GetSyncSettings();
            return new LucitySyncModel
            {
                Mapping = mapping,
                AMSCon = Find(mapping.AMSDBName),
                ITCon = Find(itDB),
                CategoryCode = mapping.LucityCategoryCode,
                ActivityCode = mapping.LucityMainTask,
                AutoCreateWO = mapping.AutoCreateWO,
                ClientID = settings.ClientID,
                DownloadWO = settings.DownloadOpenWO
            };
        }

        /// <summary>
        /// The AMS sync engine drives other servers and is not rebuilt: the new IDs are answered as
        /// uploaded inspections of that database's AMS.
        /// </summary>
        public AMSSyncReturnModel SyncAMS(string itDB, string clientID, List<string> newIds)
        {
            AMSMappingModel mapping = MappingFor(itDB);
            if (mapping == null)
                return null;
            return new AMSSyncReturnModel
            {
                Name = mapping.AMSDBName,
                AMSType = mapping.AMSType,
                UploadResults = new AMSUploadReturnModel { UploadedInspection = newIds }
            };
        }

        /// <summary>
        /// Accela sign-in is not rebuilt: the model comes from the stand-in's own settings.
        /// </summary>
        public AccelaOauthModel GetAccelaOauthModel()
        {
            var settings = ConfigurationManager.AppSettings;
            return new AccelaOauthModel
            {
                Scope = settings["AccelaScope"],
                AppInfo = new ApplicationInfo
                {
                    applicationId = settings["AccelaApplicationId"],
                    applicationType = settings["AccelaApplicationType"],
                    agencyName = settings["AccelaAgency"],
                    agencyEnvironment = settings["AccelaEnvironment"]
                }
            };
        }

        #endregion

        #region Interim mappings

        public void AddInterimMapping(InterimMappingModel mapping)
        {
            lock (_lock)
            {
                _interimMappings[mapping.InterimDBName] = mapping;
            }
        }

        public void ModifyInterimMapping(InterimMappingModel mapping)
        {
            AddInterimMapping(mapping);
        }

        public void DeleteInterimMapping(string interimDBName)
        {
            lock (_lock)
            {
                _interimMappings.Remove(interimDBName);
            }
        }

        public InterimMappingModel GetInterimMapping(string interimDBName)
        {
            lock (_lock)
            {
                InterimMappingModel mapping;
                _interimMappings.TryGetValue(interimDBName, out mapping);
                return mapping;
            }
        }

        #endregion
    }
}
