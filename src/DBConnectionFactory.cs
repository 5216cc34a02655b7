using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.Odbc;
using TalraRio.Entities.ITDB;


namespace TalraRio
{
   public static class DBConnectionFactory
   {
        /// <summary>
        /// Create an SQLServer or Access Connection from a Connection String
        /// </summary>
        /// <param name="conString">Database Connection String</param>
        /// <returns>Database Connection</returns>
        public static DbConnection CreateDBConnection(string conString)
        {
            // The match is exact and case-sensitive. Any other provider string, or one spaced
            // differently, is treated as SQL Server. A null string throws.
            if (conString.Contains("Provider=Microsoft.Jet.OLEDB.4.0") || conString.Contains("Provider=Microsoft.ACE.OLEDB.12.0"))
                return CreateDBConnection(DBConnectionType.Access, conString);
            else
                return CreateDBConnection(DBConnectionType.SQLServer, conString);
        }

        /// <summary>
        /// Create a Data Base Connection based on the Type and Connection String
        /// </summary>
        /// <param name="DBType">Type of Connection</param>
        /// <param name="conString">Connection string</param>
        /// <returns>DB connection</returns>
        public static DbConnection CreateDBConnection(DBConnectionType DBType, string conString)
        {
            DbConnection con = null;
            DbProviderFactory factory = null;
            string uDBType = null;

            // Every type other than SQLServer gets an OleDb connection, including Directory and
            // the agency types. It comes back closed, and the caller must dispose it.
            if (DBType == DBConnectionType.SQLServer)
                uDBType = "System.Data.SqlClient";
            else
                uDBType = "System.Data.OleDb";

            // The provider is resolved by invariant name from the registered providers. A name
            // that is not registered throws ArgumentException.
            factory = DbProviderFactories.GetFactory(uDBType);
            con = factory.CreateConnection();
            con.ConnectionString = conString;
            
            return con;
        }

        /// <summary>
        /// Creates a DataAdapter for use in where no empty ConnectionString is passed
        /// </summary>
        /// <param name="DBType">DataBase Connection Type</param>
        /// <returns>A Data Adapter</returns>
        public static DbDataAdapter CreateDBAdapter(DBConnectionType DBType)
        {
            string dbType = string.Empty;
            DbDataAdapter da = null;

            if (DBType == DBConnectionType.SQLServer)
                dbType = "System.Data.SqlClient";
            else
                dbType = "System.Data.OleDb";

            // Any failure yields null rather than an exception, so callers must test the result.
            try
            {
                DbProviderFactory factory = DbProviderFactories.GetFactory(dbType);
                da = factory.CreateDataAdapter();

            }
            catch (Exception ex)
            {

                if (da != null)
                    da = null;
            }

            return da;
        }

        /// <summary>
        /// Build a connection string based on the user inputs.
        /// </summary>
        /// <param name="dbType">Database Type to Connect to</param>
        /// <param name="access64Bit">If Dealing with access, is it a 64 bit driver needs to be used or 32</param>
        /// <param name="dbName">Name of database to connect to or Access full path to the database file</param>
        /// <param name="dbServer">Server, only applies to SQLServer</param>
        /// <param name="dbUser">Database User Name, mostly applies to SQLServer</param>
        /// <param name="dbPass">Database password, mostly applies to SQLServer</param>
        /// <param name="token">A token used in agency connections</param>
        /// <returns>Database connection sting</returns>
        public static string GetDBConnectionString(DBConnectionType dbType, bool access64Bit,string dbName, string dbServer, string dbUser, string dbPass, string token = "")
        {
            // Unless 64-bit, Access uses Jet with the admin user and an empty password. Example:
            // dbName C:\data\pipe.mdb gives Provider=Microsoft.Jet.OLEDB.4.0;Data
            // Source=C:\data\pipe.mdb;User Id=admin;Password=;.
            if (dbType == DBConnectionType.Access && access64Bit == false)
                return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbName + ";" + "User Id=admin;Password=;";
            else if (dbType == DBConnectionType.Access )
            {
                if (access64Bit)
                    return "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + dbName + "; Persist Security Info=False;";
            }
            else if (dbType == DBConnectionType.Cityworks || dbType == DBConnectionType.Lucity || dbType == DBConnectionType.Accela)
            {
                // Provider holds the enum member name rather than an OLE DB provider. These
                // strings carry no Jet or ACE token, so GetConnectionType classes them as
                // SQLServer.
                return string.Format("Provider={0};Data Source={1};User Id={2};Password={3};",dbType, dbServer, dbUser, dbPass);
            }
            else if (dbType == DBConnectionType.Directory)
            {
                return string.Format("Provider={0};Data Source={1};", dbType, dbName);
            }
            else // Default SQLServer
            {
                // An empty user selects Windows integrated security, and a null dbUser throws
                // here. Example: server S1, database Insp and no user give Data Source=S1;Initial
                // Catalog=Insp;Integrated Security=SSPI;.
                if (dbUser.Length > 0)
                    return "Data Source=" + dbServer + ";Initial Catalog=" + dbName + ";User Id=" + dbUser + ";Password=" + dbPass + ";";
                else
                    return "Data Source=" + dbServer + ";Initial Catalog=" + dbName + ";Integrated Security=SSPI;";            
            }

            // This satisfies the compiler: the inner if in the Access branch leaves a path without
            // a return, though access64Bit is always true there.
            return string.Empty;

        }

        public static DBConnectionType GetConnectionType(DbConnection con)
        {

            return GetConnectionType(con.ConnectionString);
        }
        /// <summary>
        /// Get the Type of Connection String we are dealing with
        /// </summary>
        /// <param name="conString">Connection String</param>
        /// <returns>Connection Type enumerator</returns>
        public static DBConnectionType GetConnectionType(string conString)
        {
            if (conString.Contains("Provider=Microsoft.Jet.OLEDB.4.0") || conString.Contains("Provider=Microsoft.ACE.OLEDB.12.0"))
                return DBConnectionType.Access;
            else
                return DBConnectionType.SQLServer;
        }

        /// <summary>
        /// Test the database connection to make sure it can be opened for
        /// querying.
        /// </summary>
        /// <param name="itCon">Connection Object</param>
        /// <returns>Status</returns>
        public static bool TestConnectionAvailable(ITDBConnection itCon)
        {
            // This never returns false, because a failed Open propagates its exception. The
            // connection is disposed on both paths.
            DbConnection con =  CreateDBConnection(itCon.dbType,itCon.connectionString);
            bool available = false;

            try
            {
                con.Open();
                available = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                con.Dispose();
            }

            return available;
        }

        /// <summary>
        /// Parse the password, decrypt it and return the new connection string
        /// </summary>
        /// <param name="connectionString">Encrypted connection String</param>
        /// <returns>Decrypted Connection String</returns>
        public static string DecryptDBConnectionString(string connectionString)
        {
            // Empty segments are dropped, and each kept segment gets a trailing ';'. A Password
            // segment is decrypted only when it is longer than the 9 characters of "Password=". An
            // empty input returns null.
            string[] cons = connectionString.Split(Convert.ToChar(";"));
            string conn = null;
            foreach (string s in cons)
            {
                if (s.Length > 0)
                {
                    string cs = s;
                    if (cs.Contains("Password=") && cs.Length > 9)
                    {
                        string pass = s;
                        pass = pass.Replace("Password=", "");
                        cs = "Password=" + ITCrypto.Decrypt(pass, true);
                    }
                    conn = conn + cs + ";";
                }
            }
            return conn; ;
        }

        /// <summary>
        /// Parse the password, encrypt it, and return the new connection string
        /// </summary>
        /// <param name="connectionString">Clear Connection String</param>
        /// <returns>Encrypted Connection String</returns>
        public static string EncryptDBConnectionString(string connectionString)
        {
            // This mirrors DecryptDBConnectionString segment for segment. Example: Data
            // Source=s;Password=abc becomes Data Source=s;Password= followed by the encrypted abc
            // and a trailing ';'.
            string[] cons = connectionString.Split(Convert.ToChar(";"));
            string conn = null;
            foreach (string s in cons)
            {
                if (s.Length > 0)
                {
                    string cs = s;
                    if (cs.Contains("Password=") && cs.Length > 9)
                    {
                        string pass = s;
                        pass = pass.Replace("Password=", "");
                        cs = "Password=" + ITCrypto.Encrypt(pass, true);
                    }
                    conn = conn + cs + ";";
                }
            }
            return conn; ;
        }


        /// <summary>
        /// Get the path where the database is located
        /// </summary>
        /// <param name="conString">connection string</param>
        /// <returns>full path to access database</returns>
        public static string GetAccessPath(string conString)
        {
            // If several segments hold Data Source=, the last one wins. With none, the result is
            // empty.
            string[] cons = conString.Split(Convert.ToChar(";"));
            string path = "";
            foreach(string s in cons)
            {
                if (s.Contains("Data Source="))
                    path = s.Replace("Data Source=", ""); 
            }

            return path;
        }

        /// <summary>
        /// Keys are case-sensitive, and a repeated key throws ArgumentException from Add.
        /// </summary>
        public static Dictionary<string,string> ParseConnection(string conString)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            string[] cons = conString.Split(new char[] { ';' });
            foreach(string s in cons)
            {
                // On .NET Framework 4, Contains('=') binds to LINQ's Enumerable.Contains, which is
                // why System.Linq is imported.
                if (s.Length > 0 && s.Contains('='))
                {
                    // A segment containing Password is stored whole under that key, so an '='
                    // inside the password survives. Other values keep only the text before a
                    // second '=': Name=a=b stores a.
                    if (s.Contains("Password"))
                        dict.Add("Password", s.Replace("Password=", string.Empty));
                    else
                    {
                        string[] words = s.Split(new char[] { '=' });
                        dict.Add(words[0].ToString(), words[1].ToString());
                    }
                }
            }
            return dict;
        }

        /// <summary>
        /// Fields that we need plopped into identity fields when importing into a new database
        /// When importing these must be set up as identity fields
        /// </summary>
        /// <param name="tableName">name of the table</param>
        /// <returns></returns>
        public static List<string> GetIDFields(string tableName)
        {
            List<string> ids = new List<string>();

            // The lookup ignores case. An unknown table returns an empty list, never null.
            switch (tableName.ToLower())
            {
                case "ml":
                    ids.Add("ML_Name");
                    ids.Add("US_MH");
                    ids.Add("DS_MH");
                    break;
                case "mh":
                    ids.Add("MH_Name");
                    break;
                case "l":
                    ids.Add("L_Name");
                    break;
                default:
                    break;
            }
            return ids;
        }
   }
}
