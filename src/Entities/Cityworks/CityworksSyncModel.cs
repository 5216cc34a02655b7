using TalraRio.Entities.AMS;
namespace TalraRio.Entities.Cityworks
{
    /// <summary>
    /// Cityworks-specific sync options. CWDBCon is a third connection, used alongside AMSCon and
    /// ITCon.
    /// </summary>
    public class CityworksSyncModel : AMSSyncModel
    {
        public ITDB.ITDBConnection CWDBCon { get; set; }

        public string LoginName { get; set; }

        /// <summary>
        /// Used to create a new work order or append to an existing work order record
        /// </summary>
        public bool CreateWO { get; set; }

        /// <summary>
        /// Used to close a work order when the inspection is complete
        /// </summary>
        public bool UploadComplete { get; set; }

        /// <summary>
        /// Used to expand entity types to be used in cityworks
        /// </summary>
        public string EntityGroup { get; set; }

        /// <summary>
        /// Used to expand entity types(assets) to be used in cityworks work orders
        /// </summary>
        public string EntityType { get; set; }

        /// <summary>
        /// Used to assign an optional template to an uploaded work order
        /// </summary> 
        public string WorkOrderTemplateID { get; set; }

        /// <summary>
        /// When true, ViewITURL is written to the work order field named by CustomURLField through
        /// AddViewITURL.
        /// </summary>
        public bool AddViewITURL { get; set; }

        public string ViewITURL { get; set; }

        public string CustomURLField { get; set; }
    }
}
