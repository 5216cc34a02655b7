/*
 * Data-contract search request holding a list of string-keyed criteria dictionaries and the asset
 * type searched.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TalraRio.Entities.ViewIT
{
    [DataContract]
    public class ViewITListenerSearch
    {
        [DataMember]
        public List<Dictionary<string, string>> searchCriteria { get; set; }
        [DataMember]
        public ITAssetType assetType { get; set; }

    }
}
