/*
 * Builds ITDBConnection objects that describe a database connection, either from a connection
 * string or from separate name, server, user and password values. String overloads all end in the
 * ConnectionStringSettings overload, which picks a DBConnectionType from provider markers in the
 * string and parses out its parts. Part overloads end in the DBConnectionType overload, which has
 * DBConnectionFactory build the string. Both then open the database to load Media_Path rows
 * through PopulateMediaPaths and the Project_Info template ID through GetTemplateID. Where an
 * encrypted password is decrypted for those queries, it is encrypted again afterwards, so the
 * returned object keeps the form it was given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using System.IO;
using TalraRio.Entities.ITDB;
using System.Configuration;

namespace TalraRio
{
    public class ITDBHelper
    {
        #region ITDB Connection Creation

        /// <summary>
        /// Create an ITDBConnection object 
        /// </summary>
        /// <param name="conString">The complete database connection string</param>
        /// <returns>ITDBConnection - A structured connection string</returns>
        public ITDBConnection CreateITDBConnection(ConnectionStringSettings conString)
        {
            // Assumes the password in the string is encrypted. The catch only rethrows, keeping
            // the original stack.
            try
            {
                return CreateITDBConnection(conString, true);
            }
            catch (Exception) { throw; }
        }

        public ITDBConnection CreateITDBConnection(string conString)
        {
            try
            {
                // The raw string gets the fixed name "ITDBConnection", which ends up as
                // connectionName.
                return CreateITDBConnection(new ConnectionStringSettings
                { ConnectionString = conString, Name = "ITDBConnection" },
                true);
            }
            catch (Exception) { throw; }
        }

        public ITDBConnection CreateITDBConnection(string conString, bool passIsEncrypted)
        {
            try
            {
                return CreateITDBConnection(new ConnectionStringSettings 
                { ConnectionString = conString, Name = "ITDBConnection" },
                passIsEncrypted);
            }
            catch (Exception) { throw; }
        }

        public ITDBConnection CreateITDBConnection(ConnectionStringSettings conString, bool passIsEncrypted)
        {
            ITDBConnection itCon;

            // Markers are matched with case-sensitive Contains, and the first match wins; a string
            // naming none of them, such as a plain SQL Server string, falls through to SQLServer.
            // Example: "Provider=Microsoft.ACE.OLEDB.12.0;Data Source=C:\a.accdb" becomes Access,
            // with dbName taken from its Data Source part.
            if (conString.ConnectionString.Contains("Provider=Microsoft.Jet.OLEDB.4.0")
                || conString.ConnectionString.Contains("Provider=Microsoft.ACE.OLEDB.12.0"))
            {
                itCon = ParseAccessConString(conString);
                itCon.dbType = DBConnectionType.Access;
                itCon.connectionString = conString.ConnectionString;
            }
            else if (conString.ConnectionString.Contains("Provider=Cityworks"))
            {
                // Cityworks, Lucity and Accela strings are parsed like SQL Server strings but are
                // never decrypted, whatever passIsEncrypted says.
                itCon = ParseSQLServerConString(conString);
                itCon.dbType = DBConnectionType.Cityworks;
                itCon.connectionString = conString.ConnectionString;
            }
            else if (conString.ConnectionString.Contains("Provider=Lucity"))
            {
                itCon = ParseSQLServerConString(conString);
                itCon.dbType = DBConnectionType.Lucity;
                itCon.connectionString = conString.ConnectionString;
            }
            else if (conString.ConnectionString.Contains("Provider=Accela"))
            {
            itCon = ParseSQLServerConString(conString);
            itCon.dbType = DBConnectionType.Accela;
            itCon.connectionString = conString.ConnectionString;
            }
            else if (conString.ConnectionString.Contains("Provider=Directory"))
            {
                // A Directory string is parsed like Access, keeping only Data Source as dbName.
                itCon = ParseAccessConString(conString);
                itCon.dbType = DBConnectionType.Directory;
                itCon.connectionString = conString.ConnectionString;
            }
            else
            {
                itCon = ParseSQLServerConString(conString);
                itCon.dbType = DBConnectionType.SQLServer;
                itCon.connectionString = conString.ConnectionString;

                if (passIsEncrypted)
                {
                    // Decrypted before the queries below, which open the database with this
                    // string; only the SQLServer branch does this.
                    itCon.connectionString = DBConnectionFactory.DecryptDBConnectionString(itCon.connectionString);
                    itCon.dbPassword = ITCrypto.Decrypt(itCon.dbPassword, true);
                }
            }

            itCon.connectionName = conString.Name;
            // Opens the live database; its failures are swallowed, so a created connection may
            // have no media paths.
            PopulateMediaPaths(itCon);
            // Null if the query fails, empty if Project_Info has no rows.
            itCon.TemplateID = GetTemplateID(itCon.connectionString);

            if (itCon.dbType == DBConnectionType.SQLServer)
            {
                // Encrypts again so the returned string and password match the encrypted input;
                // other types were never decrypted, so they are skipped.
                if (passIsEncrypted)
                {
                    itCon.connectionString = DBConnectionFactory.EncryptDBConnectionString(itCon.connectionString);
                    itCon.dbPassword = ITCrypto.Encrypt(itCon.dbPassword, true);
                }
            }

            return itCon;
        }

        /// <summary>
        /// Create an ITDBConnection object
        /// </summary>
        /// <param name="dbAlias">The name of the connection</param>
        /// <param name="dbName">Database name</param>
        /// <param name="dbServer">SQLServer - Data source</param>
        /// <param name="dbUser">SQLServer - Account user name</param>
        /// <param name="dbPass">SQLServer - Account password name</param>
        /// <returns>ITDBConnection</returns>
        public ITDBConnection CreateITDBConnection(string dbAlias, string dbName, string dbServer, string dbUser, string dbPass, bool passIsEncrypted)
        {
            try
            {
                // Always builds a SQLServer connection.
                return CreateITDBConnection(DBConnectionType.SQLServer, dbAlias, dbName, dbServer, dbUser, dbPass, passIsEncrypted);
            }
            catch (Exception) { throw; }
        }



        /// <summary>
        /// Create an ITDBConnection object
        /// </summary>
        /// <param name="dbAlias">The name of the connection</param>
        /// <param name="dbName">Access database or directory path</param>
        /// <returns>ITDBConnection</returns>
        public ITDBConnection CreateITDBConnection(string dbAlias, string dbName, bool access64Bit)
        {
            try
            {
                DBConnectionType dbType = new DBConnectionType();

                // The extension match is exact and case-sensitive: "x.mdb" or "x.accdb" is Access,
                // while "X.MDB" or a folder path becomes Directory.
                if (Path.GetExtension(dbName) == ".mdb" || Path.GetExtension(dbName) == ".accdb")
                    dbType = DBConnectionType.Access;
                else
                    dbType = DBConnectionType.Directory;

                // Server, user and password are empty and not encrypted, so no decrypt or encrypt
                // step runs.
                return CreateITDBConnection(dbType, dbAlias, dbName, "", "", "", false);
            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Create an ITDBConnection object
        /// </summary>
        /// <param name="dbType">The database type</param>
        /// <param name="dbAlias">The name of the connection</param>
        /// <param name="dbName">Database name</param>
        /// <param name="dbServer">SQLServer - Data source</param>
        /// <param name="dbUser">SQLServer - Account user name</param>
        /// <param name="dbPass">SQLServer - Account password name</param>
        /// <returns>ITDBConnection</returns>
        public ITDBConnection CreateITDBConnection(DBConnectionType dbType, string dbAlias, string dbName, string dbServer, string dbUser, string dbPass, bool passIsEncrypted)
        {
            try
            {
                // dbPass must not be null, since Length is read; an empty password skips
                // decryption here and encryption below.
                if (dbPass.Length > 0)
                {
                    if (passIsEncrypted)
                    {
                        dbPass = ITCrypto.Decrypt(dbPass, true);
                    }
                }
                ITDBConnection itCon = new ITDBConnection();
                itCon.connectionName = dbAlias;
                itCon.dbName = dbName;
                itCon.dbServer = dbServer;
                itCon.dbUser = dbUser;
                itCon.dbPassword = dbPass;
                itCon.dbType = dbType;
                // Built from the plain password so the two queries below can open the database.
                itCon.connectionString = DBConnectionFactory.GetDBConnectionString(dbType, false, dbName, dbServer, dbUser, dbPass, "");
                PopulateMediaPaths(itCon);
                itCon.TemplateID = GetTemplateID(itCon.connectionString);

                // Re-encrypts only when a non-empty encrypted password came in, so the returned
                // object carries the same form as the input.
                if (dbPass.Length > 0)
                {
                    if (passIsEncrypted)
                    {
                        itCon.dbPassword = ITCrypto.Encrypt(itCon.dbPassword, true);
                        itCon.connectionString = DBConnectionFactory.EncryptDBConnectionString(itCon.connectionString);
                    }
                }
                return itCon;
            }
            catch (Exception) { throw; }
        }

        private ITDBConnection ParseAccessConString(ConnectionStringSettings conString)
        {
            return ParseAccessConString(conString.ConnectionString);
        }

        private ITDBConnection ParseAccessConString(string conString)
        {
            // Keeps only the part whose key is exactly "Data Source", stored as dbName; every
            // other part is ignored.
            Dictionary<string, string> conPieces = DBConnectionFactory.ParseConnection(conString);

            ITDBConnection itCon = new ITDBConnection();
            foreach (KeyValuePair<string, string> piece in conPieces)
            {
                switch (piece.Key)
                {
                    case "Data Source":
                        itCon.dbName = piece.Value;
                        break;
                }
            }

            return itCon;
        }

        /// <summary>
        /// Takes a sql server connection string and parses it into an ITDBConnection.  Used in createITDBConnection.
        /// </summary>
        /// <param name="conString">The sql server connection string to parse</param>
        /// <returns>ITDBConnection filled from the connection string parts</returns>
        private ITDBConnection ParseSQLServerConString(ConnectionStringSettings conString)
        {
            return ParseSQLServerConString(conString.ConnectionString);
        }

        /// <summary>
        /// Takes a sql server connection string and parses it into an ITDBConnection.  Used in createITDBConnection.
        /// </summary>
        /// <param name="conString">The sql server connection string to parse</param>
        /// <returns>ITDBConnection filled from the connection string parts</returns>
        private ITDBConnection ParseSQLServerConString(string conString)
        {
            // Copies four parts by exact key: Data Source to dbServer, Initial Catalog to dbName,
            // User Id to dbUser, Password to dbPassword. Other spellings, such as Server or
            // Database, are ignored and leave their field unset.
            Dictionary<string, string> conPieces = DBConnectionFactory.ParseConnection(conString);

            ITDBConnection itCon = new ITDBConnection();
            foreach (KeyValuePair<string, string> piece in conPieces)
            {
                switch (piece.Key)
                {
                    case "Data Source":
                        itCon.dbServer = piece.Value;
                        break;
                    case "Initial Catalog":
                        itCon.dbName = piece.Value;
                        break;
                    case "User Id":
                        itCon.dbUser = piece.Value;
                        break;
                    case "Password":
                        itCon.dbPassword = piece.Value;
                        break;
                }
            }

            return itCon;
        }

        public void PopulateMediaPaths(ITDBConnection itCon)
        {
            ITDBAbsolutePath mediaPath;

            try
            {
                // Opens with the object's dbType and connectionString, so both must be set before
                // the call.
                using (DbConnection con = DBConnectionFactory.CreateDBConnection(itCon.dbType, itCon.connectionString))
                {
                    con.Open();
                    // Set true only after Open succeeds; a failed Open leaves the flag untouched.
                    itCon.conAvilable = true;

                    DbCommand cmd = con.CreateCommand();
                    cmd.CommandText = "SELECT Media_Path_ID, Drive_Letter, Folder_Path, UNC_Path FROM Media_Path";
                    using (DbDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            mediaPath = new ITDBAbsolutePath();
                            // Media_Path_ID must read as an int; any other type throws, the catch
                            // swallows it, and rows not yet read are skipped.
                            mediaPath.mediaPathID = (int)reader["Media_Path_ID"];
                            // Joins drive and folder with exactly one backslash: "C:\" and
                            // "\Media\Video\" give "C:\Media\Video".
                            mediaPath.mediaPath = reader["Drive_Letter"].ToString().TrimEnd(new char[] { '\\' }) + "\\" + reader["Folder_Path"].ToString().Trim(new char[] { '\\' });
                            mediaPath.absolutePath = reader["UNC_Path"].ToString();
                            // Appends to the existing list, so calling this twice adds every row
                            // twice.
                            itCon.dbAbsolutePaths.Add(mediaPath);
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Opens through the factory overload that takes only a connection string and reads only
        /// the first row's Template_ID. Returns empty when no row exists and null on any exception,
        /// including a failed Open.
        /// </summary>
        public string GetTemplateID(string conString)
        {
            try
            {
                using (DbConnection con = DBConnectionFactory.CreateDBConnection(conString))
                {
                    con.Open();
                    string cmdText = "SELECT Template_ID FROM Project_Info";
                    // Empty because the query takes no parameters.
                    Dictionary<string, object> dbParams = new Dictionary<string, object>();
                    string templateID = string.Empty;

                    using (DbDataReader projInfo = DBActions.ExecuteReader(con, cmdText, dbParams))
                    {
                        if (projInfo.Read())
                        {
                            templateID = projInfo["Template_ID"].ToString();
                        }
                    }
                    return templateID;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion
    }
}
