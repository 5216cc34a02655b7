/*
 * Connection settings for one database, written as a data contract so they can be serialized and
 * passed between processes. ITDBConnection holds the connection string, type, server, database
 * name, credentials and availability, plus a list of ITDBAbsolutePath entries. Each entry pairs a
 * media path id and stored path with an absolute path. The properties only read and write their
 * backing fields; nothing is checked or derived.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TalraRio.Entities.ITDB
{
    [DataContract]
    public class ITDBConnection
    {
        /// <summary>
        /// IsRequired is false, so input without a TemplateID still loads, leaving it null.
        /// </summary>
        [DataMember(IsRequired=false)]
        public string TemplateID { get; set; }

        [DataMember]
        public string Token { get; set; }

        /// <summary>
        /// Both the private backing field and the public property carry DataMember, and each setter
        /// just stores the value unchanged.
        /// </summary>
        [DataMember]
        private string _connectionName;
        [DataMember]
        public string connectionName 
        {
            get { return _connectionName; }
            set { _connectionName = value; }
        }

        [DataMember]
        private string _connectionString;
        [DataMember]
        public string connectionString
        {
            get { return _connectionString; }
            set { _connectionString = value; }
        }

        /// <summary>
        /// DBConnectionType defaults to its zero value when not set.
        /// </summary>
        [DataMember]
        private DBConnectionType _dbType;
        [DataMember]
        public DBConnectionType dbType
        {
            get { return _dbType; }
            set { _dbType = value; }
        }

        [DataMember]
        private bool _conAvailable;
        /// <summary>
        /// conAvilable reads and writes _conAvailable. The spelling differs, but they are the same
        /// value.
        /// </summary>
        [DataMember]
        public bool conAvilable
        {
            get { return _conAvailable; }
            set { _conAvailable = value; }
        }

        [DataMember]
        private string _dbName;
        [DataMember]
        public string dbName
        {
            get { return _dbName; }
            set { _dbName = value; }
        }

        [DataMember]
        private string _dbServer;
        [DataMember]
        public string dbServer
        {
            get { return _dbServer; }
            set { _dbServer = value; }
        }

        [DataMember]
        private string _dbUser;
        [DataMember]
        public string dbUser
        {
            get { return _dbUser; }
            set { _dbUser = value; }
        }

        [DataMember]
        private string _dbPassword;
        [DataMember]
        public string dbPassword
        {
            get { return _dbPassword; }
            set { _dbPassword = value; }
        }

        /// <summary>
        /// Starts as an empty list when the object is built with new, so callers can add paths
        /// without a null check. The setter can still replace it with null.
        /// </summary>
        [DataMember]
        private List<ITDBAbsolutePath> _dbAbsolutePaths = new List<ITDBAbsolutePath>();
        [DataMember]
        public List<ITDBAbsolutePath> dbAbsolutePaths
        {
            get { return _dbAbsolutePaths; }
            set { _dbAbsolutePaths = value; }
        }
    }

    /// <summary>
    /// One media path mapping: mediaPathID and mediaPath identify the stored path, and absolutePath
    /// holds its full location.
    /// </summary>
    [DataContract]
    public class ITDBAbsolutePath
    {
        [DataMember]
        private int _mediaPathID;
        [DataMember]
        public int mediaPathID
        {
            get { return _mediaPathID; }
            set { _mediaPathID = value; }
        }

        [DataMember]
        private string _mediaPath;
        [DataMember]
        public string mediaPath
        {
            get { return _mediaPath; }
            set { _mediaPath = value; }
        }

        [DataMember]
        private string _absolutePath;
        [DataMember]
        public string absolutePath
        {
            get { return _absolutePath; }
            set { _absolutePath = value; }
        }
    }
}
