/*
 * Shared helpers for turning dates into file-name-safe text, looking up a field's data type in a
 * T_Field table, telling an Access connection string from a SQL Server one, and copying a list
 * into an ObservableCollection. The three GetFileNameDateTime overloads all go through the
 * DateTime version, so they share one format.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Collections.ObjectModel;

namespace TalraRio
{
    public static class ITSharedMethods
    {
        public static string GetFileNameDateTime() 
        {
            // Uses local time. The "u" format below does not convert to UTC, so the value is
            // written as local time without a zone mark.
            DateTime now = DateTime.Now;
            return GetFileNameDateTime(now);
        }

        /// <summary>
        /// This method takes a string representing a DateTime value, in ISO8601 format.
        /// and converts it to a string that can be used as a filename on the file system.
        /// The ':' character can't be used on the filename, so we need to convert it.
        /// </summary>
        /// <param name="date">string in format 2013-01-28 14:54:55Z</param>
        /// <returns>string in format 2013-01-28_14.54.55</returns>
        public static string GetFileNameDateTime(string date)
        {
            DateTime dt;
            // If the text cannot be parsed, it is returned unchanged, so the caller may still get
            // ':' characters back.
            if (DateTime.TryParse(date, out dt))
            {
                return GetFileNameDateTime(dt);
            }
            else
            {
                return date;
            }
        }

        public static string GetFileNameDateTime(DateTime date)
        {
            // "u" gives "yyyy-MM-dd HH:mm:ssZ". For example, "2013-01-28 14:54:55Z" loses the Z,
            // its ':' become '.', and the space becomes '_', giving "2013-01-28_14.54.55".
            string retVal = date.ToString("u");
            retVal = retVal.Replace("Z","");
            retVal = retVal.Replace(":",".");
            retVal = retVal.Replace(" ","_");
            return retVal;
        }

        /// <summary>
        /// Expects con to be open already, since it never opens it. Null names are sent as empty
        /// strings and so match no row.
        /// </summary>
        public static DbType GetFieldType(DbConnection con, string fieldName, string tableName)
        {
            try
            {
                DbType retVal = DbType.String;
                DbCommand cmd = con.CreateCommand();
                cmd.CommandText = "SELECT Type_ID FROM T_Field WHERE Table_Name = @TableName AND Field_Name = @FieldName";
                DbParameter tableParm = cmd.CreateParameter();
                tableParm.ParameterName = "@TableName";
                tableParm.Value = (object)tableName ?? string.Empty;
                cmd.Parameters.Add(tableParm);
                DbParameter fieldParm = cmd.CreateParameter();
                fieldParm.ParameterName = "@FieldName";
                fieldParm.Value = (object)fieldName ?? string.Empty;
                cmd.Parameters.Add(fieldParm);
                using (DbDataReader reader = cmd.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        // Type_ID 2 or 6 maps to Boolean and 5 or 7 to Int32. Any other id, or no
                        // matching row, gives String. A non-numeric Type_ID makes int.Parse throw.
                        if (int.Parse(reader["Type_ID"].ToString()) == 2 || int.Parse(reader["Type_ID"].ToString()) == 6)
                        {
                            retVal = DbType.Boolean;
                        }
                        else if (int.Parse(reader["Type_ID"].ToString()) == 5 || int.Parse(reader["Type_ID"].ToString()) == 7)
                        {
                            retVal = DbType.Int32;
                        }
                        else
                        {
                            retVal = DbType.String;
                        }
                    }
                    else
                    {
                        retVal = DbType.String;
                    }
                }
                return retVal;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Contains is a case-sensitive match. The provider text must appear exactly as written,
        /// otherwise the string is treated as SQL Server, including when neither provider is named.
        /// </summary>
        public static Entities.ITDB.DBConnectionType GetConnectionType(string connectionString)
        {
            Entities.ITDB.DBConnectionType retVal = Entities.ITDB.DBConnectionType.SQLServer;
            if (connectionString.Contains("Provider=Microsoft.Jet.OLEDB.4.0") || connectionString.Contains("Provider=Microsoft.ACE.OLEDB.12.0"))
            {
                retVal = Entities.ITDB.DBConnectionType.Access;
            }
            return retVal;
        }

        /// <summary>
        /// Copies each item in order into a new collection, so later changes to list are not
        /// reflected. A null list throws.
        /// </summary>
        public static ObservableCollection<string> GetObservableCollection(List<string> list)
        {
            ObservableCollection<string> oList = new ObservableCollection<string>();
            foreach (string item in list) 
            {
                oList.Add(item);
            }
            return oList;
        }
    }
}
