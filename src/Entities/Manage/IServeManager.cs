/*
 * WCF service contract for managing stored configuration: named database connections, AMS
 * connections, interim mappings, sync settings and an AccelaOauthModel. Connection operations are
 * keyed on a connection name, AMS operations on the AMS database name, and interim operations on
 * the interim database name. Add, modify and delete return a bool for connections and AMS
 * connections, but return nothing for interim mappings.
 */
using System.Collections.Generic;
using System.ServiceModel;
using TalraRio.Entities.Sync;
using TalraRio.Entities.ITDB;
using TalraRio.Entities.AMS;
using TalraRio.Entities.Interim;
using TalraRio.Entities.Accela;
using TalraRio.Entities.Manage;
using System.Data.SqlClient;

namespace TalraRio.Entities.Manage
{
    [ServiceContract]
    public interface IServeManager
    {
        [OperationContract]
        List<string> GetConnectionList();

        [OperationContract]
        List<ITDBConnection> GetConnections();

        [OperationContract]
        bool AddConnection(ITDBConnection newConnection);

        [OperationContract]
        bool DeleteConnection(string connectionName);

        [OperationContract]
        bool ModifyConnection(ITDBConnection updatedConnection);

        [OperationContract]
        bool ConnectionExists(string connectionName);

        [OperationContract]
        Dictionary<string, string> GetFieldList(string connectionName, string tableName);

        /// <summary>
        /// Adds and modifies take an AMSConnection, while reads return AMSMappingModel, so a caller
        /// round-tripping a connection works with two different shapes.
        /// </summary>
        [OperationContract]
        bool AddAMSConnection(AMSConnection con);

        [OperationContract]
        bool ModifyAMSConnection(AMSConnection con);

        [OperationContract]
        bool DeleteAMSConnection(string amsDB);

        [OperationContract]
        AMSMappingModel GetAMSConnection(string amsDB);

        [OperationContract]
        List<AMSMappingModel> GetAMSConnections();

        [OperationContract]
        void AddInterimMapping(InterimMappingModel mapping);

        [OperationContract]
        void ModifyInterimMapping(InterimMappingModel mapping);

        [OperationContract]
        void DeleteInterimMapping(string interimDBName); 
        
        [OperationContract]
        InterimMappingModel GetInterimMapping(string interimDBName);
        
        /// <summary>
        /// Both methods build an ITDBConnection from separate parts. The Access form takes only an
        /// alias and a name.
        /// </summary>
        [OperationContract]
        ITDBConnection CreateSQLConnection(string dbAlias, string dbName, string dbServer, string dbUser, string dbPass);

        [OperationContract]
        ITDBConnection CreateAccessConnection(string dbAlias, string dbName);

        [OperationContract]
        SyncSettings GetSyncSettings();

        [OperationContract]
        void SaveSyncSettings(SyncSettings settings);

        [OperationContract]
        AccelaOauthModel GetAccelaOauthModel();

    }
}
