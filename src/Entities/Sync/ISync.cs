/*
 * WCF service contract for sync operations. It exposes a merge-in-process flag that is read and
 * set through separate calls, and it logs merge and error result lists under a log name. It also
 * runs an AMS sync for the database named by itDB with a client id and a list of new ids, and
 * checks whether that sync is configured.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.ServiceModel;
using TalraRio.Entities.ViewIT;
using TalraRio.Entities.Sync;
using TalraRio.Entities.Manage;
using TalraRio.Entities.AMS;
using TalraRio.Entities.Lucity;

namespace TalraRio.Entities.Sync
{
    [ServiceContract]
    public interface ISync
    {
        [OperationContract]
        bool GetMergeInProcess();
        
        [OperationContract]
        void SetMergeInProcess(bool value);
        
        [OperationContract]
        bool LogMergeResults(List<string> mergeResults, List<string> errorResults, string logName);

        [OperationContract]
        AMSSyncReturnModel SyncAMS(string itDB, string clientID, List<string> newIds);

        [OperationContract]
        bool AMSSyncConfigured(string itDB);

        [OperationContract]
        LucitySyncModel GetLucitySyncModel(string itDB);
    }
}
