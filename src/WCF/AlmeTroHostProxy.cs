/*
 * Acts as the client side of the AlmeTro host service, implementing four service interfaces by
 * forwarding each call to a WCF AlmeTroHostClient. GetProxy chooses the channel: a named pipe on
 * the local machine when LocalMode is true, otherwise TCP to HostAddress on port 8101. Both
 * bindings lift size quotas to Int32.MaxValue and allow twenty minutes to send or receive. Every
 * method builds its own proxy, makes one call and disposes it, so nothing is shared between calls
 * and each call opens a new channel. Service errors reach the caller unchanged, except in
 * AlmeTroHostAvailable, which reports any failure as false.
 */
using System.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using TalraRio.Entities.AMS;
using TalraRio.Entities.Cobra;
using TalraRio.Entities.Interim;
using TalraRio.Entities.AlmeTroHost;
using TalraRio.Entities.ITDB;
using TalraRio.Entities.Lucity;
using TalraRio.Entities.Manage;
using TalraRio.Entities.Sync;
using TalraRio.Entities.ViewIT;
using TalraRio.Entities.Accela;

namespace TalraRio.WCF
{
    public class AlmeTroHostProxy : IAlmeTroHost, IViewIT, IServeManager, ISync
    {
        #region Properties
        public string HostAddress { get; set; }
        public bool LocalMode { get; set; }
        #endregion

        #region Constructors

        /// <summary>
        /// Leaves HostAddress null and LocalMode false, so calls take the TCP path until the
        /// properties are set.
        /// </summary>
        public AlmeTroHostProxy() { }

        public AlmeTroHostProxy(string host, bool localMode)
        {
            this.HostAddress = host;
            this.LocalMode = localMode;
        }
        
        #endregion

        #region AlmeTro Client Proxy

        /// <summary>
        /// LocalMode is read on every call, so changing it switches the transport for the next
        /// proxy built.
        /// </summary>
        public AlmeTroHostClient GetProxy()
        {
            if (LocalMode)
                return this.GetLocalProxy();

            return GetRemoteProxy();
        }
        
        /// <summary>
        /// Gets the remote AlmeTroHost proxy so you can communicate with it. 
        /// </summary>
        private AlmeTroHostClient GetRemoteProxy()
        {
            Uri baseAddress = new Uri(string.Format("net.tcp://{0}:{1}/AlmeTro", HostAddress, 8101));
            
            NetTcpBinding binding = new NetTcpBinding();
            // Raising every quota to Int32.MaxValue stops WCF's defaults, such as the 65,536-byte
            // message limit, from rejecting large DataTable or DataSet replies.
            binding.MaxReceivedMessageSize = Int32.MaxValue;
            binding.ReaderQuotas.MaxArrayLength = Int32.MaxValue;
            binding.ReaderQuotas.MaxBytesPerRead = Int32.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;
            binding.ReaderQuotas.MaxDepth = Int32.MaxValue;
            // TimeSpan(0, 20, 0) is twenty minutes; a send or receive that takes longer faults the
            // call.
            binding.SendTimeout = new TimeSpan(0, 20, 0);
            binding.ReceiveTimeout = new TimeSpan(0, 20, 0);

            // With this SPN identity, the client accepts the service only if it authenticates as
            // "AlmeTro Host".
            EndpointAddress remoteAddress = new EndpointAddress(baseAddress, EndpointIdentity.CreateSpnIdentity("AlmeTro Host"));
            // Each call makes a new client, and the caller owns and disposes it.
            AlmeTroHostClient proxy = new AlmeTroHostClient(binding, remoteAddress);

            // Windows authentication
            proxy.ClientCredentials.Windows.AllowedImpersonationLevel = System.Security.Principal.TokenImpersonationLevel.Delegation;
            
            return proxy;
        }

        private AlmeTroHostClient GetLocalProxy()
        {
            // The pipe address is fixed and ignores HostAddress.
            Uri baseAddress = new Uri(@"net.pipe://localhost/AlmeTro");

            NetNamedPipeBinding binding = new NetNamedPipeBinding();
            binding.MaxReceivedMessageSize = Int32.MaxValue;
            binding.ReaderQuotas.MaxArrayLength = Int32.MaxValue;
            binding.ReaderQuotas.MaxBytesPerRead = Int32.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;
            binding.ReaderQuotas.MaxDepth = Int32.MaxValue;
            binding.SendTimeout = new TimeSpan(0, 20, 0);
            binding.ReceiveTimeout = new TimeSpan(0, 20, 0);

            // No endpoint identity is set here, unlike the TCP path.
            EndpointAddress remoteAddress = new EndpointAddress(baseAddress);
            return new AlmeTroHostClient(binding, remoteAddress);
        }

        #endregion

        #region IITPipeHost Implementation

        /// <summary>
        /// Only opens a channel: true means the endpoint accepted a connection, not that any
        /// operation works. An exception from Open, or from disposing a faulted proxy, falls inside
        /// the try, so either one yields false.
        /// </summary>
        public bool AlmeTroHostAvailable()
        {
            try
            {
                using (AlmeTroHostClient proxy = this.GetProxy())
                {
                    proxy.Open();
                    return true;
                }
            }

            catch (Exception) { return false; }
        }
        #endregion

        #region IViewIT Implementation

        /// <summary>
        /// Opens explicitly before calling; methods below skip Open and rely on the WCF client
        /// opening itself on its first call.
        /// </summary>
        public DataTable GetAssetRecords(List<Dictionary<string, string>> searchCriteria, ITAssetType assetType, string connectionName)
        {
            try
            {
                using (AlmeTroHostClient proxy = this.GetProxy())
                {
                    proxy.Open();
                    return proxy.GetAssetRecords(searchCriteria, assetType, connectionName);
                }
            }
            catch (Exception) { throw; }
        }

        public DataTable GetInspRecords(int assetID, ITAssetType assetType, string connectionName)
        {
            try
            {
                using (AlmeTroHostClient proxy = this.GetProxy())
                {
                    proxy.Open();
                    return proxy.GetInspRecords(assetID, assetType, connectionName);
                }
            }
            catch (Exception) { throw; }
        }

        public DataSet GetInspection(int inspID, ITAssetType assetType, string connectionName)
        {
            try
            {
                using (AlmeTroHostClient proxy = this.GetProxy())
                {
                    proxy.Open();
                    return proxy.GetInspection(inspID, assetType, connectionName);
                }
            }
            catch (Exception) { throw; }
        }

        #endregion

        #region IManageSyreTix Implementation

        /// <summary>
        /// The reply is deserialized before disposal closes the channel, so the returned list stays
        /// usable afterwards.
        /// </summary>
        public List<string> GetConnectionList()
        {
            try
            {
                using (AlmeTroHostClient proxy = this.GetProxy())
                {
                    return proxy.GetConnectionList();
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Returns whatever list the host sends; GetConnection below filters this same call on the
        /// client side.
        /// </summary>
        public List<ITDBConnection> GetConnections()
        {
            try
            {
                using (AlmeTroHostClient proxy = this.GetProxy())
                {
                    return proxy.GetConnections();
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Downloads every connection and returns the first whose connectionName equals the
        /// argument exactly, case included. With no match it returns a new empty ITDBConnection
        /// instead of null, so callers must check its fields. Example: with names "Main" and
        /// "Backup", the argument "main" gets the empty object.
        /// </summary>
        public ITDBConnection GetConnection(string connectionName)
        {
            try
            {
                using (AlmeTroHostClient proxy = this.GetProxy())
                {
                    List<ITDBConnection> itCons = proxy.GetConnections();
                    foreach (ITDBConnection itCon in itCons)
                    {
                        if (itCon.connectionName == connectionName)
                        {
                            return itCon;
                        }
                    }
                    return new TalraRio.Entities.ITDB.ITDBConnection();
                }
            }
            catch (Exception) { throw; }
        }

        public bool AddConnection(TalraRio.Entities.ITDB.ITDBConnection newConnection)
        {
            try
            {
                using (AlmeTroHostClient proxy = this.GetProxy())
                {
                    return proxy.AddConnection(newConnection);
                }
            }
            catch (Exception) { throw; }
        }

        public bool DeleteConnection(string connectionName)
        {
            try
            {
                using (AlmeTroHostClient proxy = this.GetProxy())
                {
                    return proxy.DeleteConnection(connectionName);
                }
            }
            catch (Exception) { throw; }
        }

        public bool ModifyConnection(ITDBConnection updatedConnection)
        {
            try
            {
                using (AlmeTroHostClient proxy = this.GetProxy())
                {
                    return proxy.ModifyConnection(updatedConnection);
                }
            }
            catch (Exception) { throw; }
        }

        public Dictionary<string, string> GetFieldList(string connectionName, string tableName)
        {
            try
            {
                using (AlmeTroHostClient proxy = this.GetProxy())
                {
                    return proxy.GetFieldList(connectionName, tableName);
                }
            }
            catch (Exception) { throw; }
        }
        /// <summary>
        /// Asks the host directly rather than scanning GetConnections the way GetConnection does.
        /// </summary>
        public bool ConnectionExists(string connectionName)
        {
            try
            {
                using (AlmeTroHostClient proxy = this.GetProxy())
                {
                    return proxy.ConnectionExists(connectionName);
                }
            }
            catch (Exception) { throw; }
        }
        public ITDBConnection CreateSQLConnection(string dbAlias, string dbName, string dbServer, string dbUser, string dbPass)
        {
            try
            {
                using (AlmeTroHostClient proxy = this.GetProxy())
                {
                    return proxy.CreateSQLConnection(dbAlias, dbName, dbServer, dbUser, dbPass);
                }
            }
            catch (Exception) { throw; }
        }

        public ITDBConnection CreateAccessConnection(string dbAlias, string dbName)
        {
            try
            {
                using (AlmeTroHostClient proxy = this.GetProxy())
                {
                    return proxy.CreateAccessConnection(dbAlias, dbName);
                }
            }
            catch (Exception) { throw; }
        }

        #endregion

        #region ISync Implementation

        /// <summary>
        /// Settings come from the host on every call; nothing is cached in this class.
        /// </summary>
        public SyncSettings GetSyncSettings()
        {
            try
            {
                using (AlmeTroHostClient proxy = GetProxy())
                {
                    return proxy.GetSyncSettings();
                }
            }
            catch (Exception) { throw; }
        }

        public void SaveSyncSettings(SyncSettings settings)
        {
            try
            {
                using (AlmeTroHostClient proxy = GetProxy())
                {
                    proxy.SaveSyncSettings(settings);
                }
            }
            catch (Exception) { throw; }
        }

        public bool GetMergeInProcess()
        {
            try
            {
                using (AlmeTroHostClient proxy = GetProxy())
                {
                    return proxy.GetMergeInProcess();
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Get and Set use separate proxies and round trips, so nothing here holds the flag between
        /// checking it and setting it.
        /// </summary>
        public void SetMergeInProcess(bool value)
        {
            try
            {
                using (AlmeTroHostClient proxy = GetProxy())
                {
                    proxy.SetMergeInProcess(value);
                }
            }
            catch (Exception) { throw; }
        }

        public bool LogMergeResults(List<string> mergeResults, List<string> errorResults, string logName)
        {
            try
            {
                using (AlmeTroHostClient proxy = GetProxy())
                {
                    return proxy.LogMergeResults(mergeResults, errorResults, logName);
                }
            }
            catch (Exception) { throw; }
        }

        #endregion

        #region AMS Sync Implemetation

        public bool AddAMSConnection(AMSConnection con)
        {
            try
            {
                using (AlmeTroHostClient proxy = GetProxy())
                {
                    return proxy.AddAMSConnection(con);
                }
            }
            catch (Exception) { throw; }
        }

        public bool ModifyAMSConnection(AMSConnection con)
        {
            try
            {
                using (AlmeTroHostClient proxy = GetProxy())
                {
                    return proxy.ModifyAMSConnection(con);
                }
            }
            catch (Exception) { throw; }
        }

        public bool DeleteAMSConnection(string amsDB)
        {
            try
            {
                using (AlmeTroHostClient proxy = GetProxy())
                {
                    return proxy.DeleteAMSConnection(amsDB);
                }
            }
            catch (Exception) { throw; }
        }

        public AMSMappingModel GetAMSConnection(string amsDB)
        {
            try
            {
                using (AlmeTroHostClient proxy = GetProxy())
                {
                    return proxy.GetAMSConnection(amsDB);
                }
            }
            catch (Exception) { throw; }
        }

        public List<AMSMappingModel> GetAMSConnections()
        {
            try
            {
                using (AlmeTroHostClient proxy = GetProxy())
                {
                    return proxy.GetAMSConnections();
                }
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// The call waits up to the binding's twenty-minute SendTimeout; a sync running longer
        /// faults here even if the host keeps working.
        /// </summary>
        public AMSSyncReturnModel SyncAMS(string itDB, string clientID, List<string> newIds)
        {
            try
            {
                using (AlmeTroHostClient proxy = GetProxy())
                {
                    return proxy.SyncAMS(itDB, clientID, newIds);
                }
            }
            catch (Exception) { throw; }
        }

        public void AddInterimMapping(InterimMappingModel mapping)
        {
            try
            {
                using(AlmeTroHostClient proxy = GetProxy())
                {
                    proxy.AddInterimMapping(mapping);
                }
            }
            catch(Exception) { throw; }
        }

        public void ModifyInterimMapping(InterimMappingModel mapping)
        {
            try
            {
                using(AlmeTroHostClient proxy = GetProxy())
                {
                    proxy.ModifyInterimMapping(mapping);
                }
            }
            catch(Exception) { throw; }
        }

        public void DeleteInterimMapping(string interimDBName)
        {
            try
            {
                using (AlmeTroHostClient proxy = GetProxy())
                {
                    proxy.DeleteInterimMapping(interimDBName);
                }
            }
            catch (Exception) { throw; }
        }

        public InterimMappingModel GetInterimMapping(string interimDBName)
        {
            try
            {
                using (AlmeTroHostClient proxy = GetProxy())
                {
                    return proxy.GetInterimMapping(interimDBName);
                }
            }
            catch (Exception) { throw; }
        }

        public AccelaOauthModel GetAccelaOauthModel()
        {
            try
            {
                using (AlmeTroHostClient proxy = GetProxy())
                {
                    return proxy.GetAccelaOauthModel();
                }
            }
            catch (Exception) { throw; }
        }

        #endregion

        #region TTPro Sync Implemetation

        public bool AMSSyncConfigured(string itdb)
        {
            try
            {
                using (AlmeTroHostClient proxy = GetProxy())
                {
                    return proxy.AMSSyncConfigured(itdb);
                }
            }
            catch (Exception) { throw; }   
        }

        #endregion

        #region Lucity Sync Implemetation

        /// <summary>
        /// Like every method here, it builds and disposes its own proxy; the using block closes the
        /// channel even when the call throws.
        /// </summary>
        public LucitySyncModel GetLucitySyncModel(string itdb)
        {
            try
            {
                using (AlmeTroHostClient proxy = GetProxy())
                {
                    return proxy.GetLucitySyncModel(itdb);
                }
            }
            catch (Exception) { throw; }      
        }

        #endregion

    }
}
