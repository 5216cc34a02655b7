/*
 * Defines two WCF service contracts for viewing IT asset data. IViewIT returns rows as DataTable
 * or DataSet, keyed by an ITAssetType and a connection name passed on every call. IViewITListener
 * takes a search request and returns nothing.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Data;
using System.ServiceModel;

namespace TalraRio.Entities.ViewIT
{
    #region Delegates

    public delegate void ViewITListenerSearchEventHandler(object sender, ViewITListenerSearch e);

    #endregion


    #region Service Contract

    [ServiceContract]
    public interface IViewIT
    {
        /// <summary>
        /// searchCriteria is a list of string key/value dictionaries; the shown contract does not
        /// define which keys are valid.
        /// </summary>
        [OperationContract]
        DataTable GetAssetRecords(List<Dictionary<string, string>> searchCriteria, ITAssetType assetType, string connectionName);

        [OperationContract]
        DataTable GetInspRecords(int assetID, ITAssetType assetType, string connectionName);

        [OperationContract]
        DataSet GetInspection(int inspID, ITAssetType assetType, string connectionName);
    }

    [ServiceContract]
    public interface IViewITListener
    {
        /// <summary>
        /// This takes no connection name, unlike the IViewIT operations.
        /// </summary>
        [OperationContract]
        void SearchAsset(List<Dictionary<string, string>> searchCriteria, ITAssetType assetType);
    }
    #endregion


    #region Enums

    [DataContract]
    public enum ITAssetType
    {
        [EnumMember]
        ML, 
        [EnumMember]
        MH, 
        [EnumMember]
        L
    }
    #endregion
}
