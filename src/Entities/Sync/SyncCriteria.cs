/*
 * Filter for a sync: an asset type plus a list of integer IDs.
 */
using System;
using System.Collections.Generic;

namespace TalraRio.Entities.Sync
{
    public class SyncCriteria
    {
        public String AssetType { get; set; }

        /// <summary>
        /// IsInspIds tells whether the Ids list holds inspection IDs rather than other IDs.
        /// </summary>
        public bool IsInspIds { get; set; }

        public List<int> Ids { get; set; }
    }
}
