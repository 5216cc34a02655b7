/*
 * Acts as a WCF client proxy: ClientBase opens a channel for IAlmeTroHost to the endpoint given in
 * the constructor, and each operation forwards its arguments to that channel and returns the
 * service's reply. Every call goes through base.Channel, which is typed as IAlmeTroHost, so that
 * contract also carries the ViewIT, management and sync operations. The extra interfaces let
 * callers use the proxy through any of them. The proxy keeps no state beyond the channel, so
 * connection lists, sync settings and the merge flag are fetched from the service on each call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ServiceModel;
using TalraRio.Entities.AlmeTroHost;
using TalraRio.Entities.ViewIT;
using TalraRio.Entities.ITDB;

namespace TalraRio.WCF
{
    public class AlmeTroHostClient : System.ServiceModel.ClientBase<TalraRio.Entities.AlmeTroHost.IAlmeTroHost>, TalraRio.Entities.AlmeTroHost.IAlmeTroHost, TalraRio.Entities.ViewIT.IViewIT, TalraRio.Entities.Manage.IServeManager, TalraRio.Entities.Sync.ISync, System.IDisposable
    {
        /// <summary>
        /// Takes the binding and address directly, so no endpoint is read from the application
        /// configuration.
        /// </summary>
        public AlmeTroHostClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// Each call is one round trip. A communication failure throws to the caller and can leave
        /// State Faulted, which Dispose then handles by aborting.
        /// </summary>
        public System.Data.DataTable GetAssetRecords(System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, string>> searchCriteria, TalraRio.Entities.ViewIT.ITAssetType assetType, string connectionName)
        {
            return base.Channel.GetAssetRecords(searchCriteria, assetType, connectionName);
        }

        public System.Data.DataTable GetInspRecords(int assetID, TalraRio.Entities.ViewIT.ITAssetType assetType, string connectionName)
        {
            return base.Channel.GetInspRecords(assetID, assetType, connectionName);
        }

        public System.Data.DataSet GetInspection(int inspID, TalraRio.Entities.ViewIT.ITAssetType assetType, string connectionName)
        {
            return base.Channel.GetInspection(inspID, assetType, connectionName);
        }

        public System.Collections.Generic.List<string> GetConnectionList()
        {
            return base.Channel.GetConnectionList();
        }

        public System.Collections.Generic.List<TalraRio.Entities.ITDB.ITDBConnection> GetConnections()
        {
            return base.Channel.GetConnections();
        }

        public bool AddConnection(TalraRio.Entities.ITDB.ITDBConnection newConnection)
        {
            return base.Channel.AddConnection(newConnection);
        }

        public bool DeleteConnection(string connectionName)
        {
            return base.Channel.DeleteConnection(connectionName);
        }

        public bool ModifyConnection(TalraRio.Entities.ITDB.ITDBConnection updatedConnection)
        {
            return base.Channel.ModifyConnection(updatedConnection);
        }

        public System.Collections.Generic.Dictionary<string, string> GetFieldList(string connectionName, string tableName)
        {
            return base.Channel.GetFieldList(connectionName, tableName);
        }

        public bool ConnectionExists(string connectionName)
        {
            return base.Channel.ConnectionExists(connectionName);
        }

        /// <summary>
        /// Sends the user name and password as call arguments, and returns the connection object
        /// that comes back from the service.
        /// </summary>
        public TalraRio.Entities.ITDB.ITDBConnection CreateSQLConnection(string dbAlias, string dbName, string dbServer, string dbUser, string dbPass)
        {
            return base.Channel.CreateSQLConnection(dbAlias, dbName, dbServer, dbUser, dbPass);
        }

        public TalraRio.Entities.ITDB.ITDBConnection CreateAccessConnection(string dbAlias, string dbName)
        {
            return base.Channel.CreateAccessConnection(dbAlias, dbName);
        }

        public TalraRio.Entities.Sync.SyncSettings GetSyncSettings()
        {
            return base.Channel.GetSyncSettings();
        }

        public void SaveSyncSettings(TalraRio.Entities.Sync.SyncSettings settings)
        {
            base.Channel.SaveSyncSettings(settings);
        }

        /// <summary>
        /// The flag is read from the service on every call and is not cached here.
        /// </summary>
        public bool GetMergeInProcess()
        {
            return base.Channel.GetMergeInProcess();
        }

        public void SetMergeInProcess(bool value)
        {
            base.Channel.SetMergeInProcess(value);
        }

        /// <summary>
        /// Sends both lists whole in one call and returns the service's boolean reply.
        /// </summary>
        public bool LogMergeResults(List<string> mergeResults, List<string> errorResults, string logName)
        {
            return base.Channel.LogMergeResults(mergeResults, errorResults, logName);
        }
        /// <summary>
        /// Implemented explicitly, so a using block calls this method rather than ClientBase's own
        /// Dispose. Close on a Faulted channel would throw CommunicationObjectFaultedException, so
        /// a faulted proxy is aborted instead. Any other state gets a graceful Close, which can
        /// still throw if the service cannot be reached.
        /// </summary>
        void System.IDisposable.Dispose()
        {
            if (State == System.ServiceModel.CommunicationState.Faulted)
            {
                Abort();
            }
            else
            {
                Close();
            }
        }

        public bool AddAMSConnection(TalraRio.Entities.AMS.AMSConnection con)
        {
            return base.Channel.AddAMSConnection(con);
        }

        public bool ModifyAMSConnection(TalraRio.Entities.AMS.AMSConnection con)
        {
            return base.Channel.ModifyAMSConnection(con);
        }

        public bool DeleteAMSConnection(string amsDB)
        {
            return base.Channel.DeleteAMSConnection(amsDB);
        }

        public TalraRio.Entities.AMS.AMSMappingModel GetAMSConnection(string amsDB)
        {
            return base.Channel.GetAMSConnection(amsDB);
        }

        /// <summary>
        /// Passes the database name, client ID and list of new IDs in a single call; the returned
        /// model comes straight from the service.
        /// </summary>
        public TalraRio.Entities.AMS.AMSSyncReturnModel SyncAMS(string itDB, string clientID, List<string> newIds)
        {
            return base.Channel.SyncAMS(itDB, clientID, newIds);
        }

        public List<TalraRio.Entities.AMS.AMSMappingModel> GetAMSConnections()
        {
            return base.Channel.GetAMSConnections();
        }

        public void AddInterimMapping(TalraRio.Entities.Interim.InterimMappingModel mapping)
        {
            base.Channel.AddInterimMapping(mapping);
        }

        public void ModifyInterimMapping(TalraRio.Entities.Interim.InterimMappingModel mapping)
        {
            base.Channel.ModifyInterimMapping(mapping);
        }

        public void DeleteInterimMapping(string interimDBName)
        {
            base.Channel.DeleteInterimMapping(interimDBName);
        }

        public TalraRio.Entities.Interim.InterimMappingModel GetInterimMapping(string interimDBName)
        {
            return base.Channel.GetInterimMapping(interimDBName);
        }

        public TalraRio.Entities.Accela.AccelaOauthModel GetAccelaOauthModel()
        {
            return base.Channel.GetAccelaOauthModel();
        }

        public bool AMSSyncConfigured(string itdb)
        {
            return base.Channel.AMSSyncConfigured(itdb);
        }

        public TalraRio.Entities.Lucity.LucitySyncModel GetLucitySyncModel(string itdb)
        {
            return base.Channel.GetLucitySyncModel(itdb);
        }
    }
}
