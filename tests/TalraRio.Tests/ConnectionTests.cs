/*
 * Checks ITCrypto, DBConnectionFactory and ITDBHelper without reaching any database. It covers
 * connection strings built for each DBConnectionType and parsed back, passwords inside them
 * encrypted and decrypted, ID field names listed per table, and an ITDBConnection made from a file
 * or folder path. The expected strings are exact, so key order, spacing and trailing semicolons
 * are part of what is checked.
 */
using System.Data.SqlClient;
using TalraRio.Entities.ITDB;
using Xunit;

namespace TalraRio.Tests
{
    public class ConnectionTests
    {
        [Fact]
        public void CryptoRoundTrip()
        {
            // The same flag goes to Encrypt and Decrypt. Later tests expect the output of
            // ITCrypto.Encrypt with that flag as literal text, which relies on equal input always
            // giving equal cipher text.
            string cipher = ITCrypto.Encrypt("s3cret pass", true);

            Assert.NotEqual("s3cret pass", cipher);
            Assert.Equal("s3cret pass", ITCrypto.Decrypt(cipher, true));
        }

        [Fact]
        public void ConnectionStringIsBuiltForEachType()
        {
            // The bool picks the Access provider. false gives the Jet string with the admin user
            // and an empty password; true gives the ACE string for .accdb files.
            Assert.Equal(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=C:\data\pipe.mdb;User Id=admin;Password=;",
                DBConnectionFactory.GetDBConnectionString(DBConnectionType.Access, false, @"C:\data\pipe.mdb", "", "", ""));
            Assert.Equal(@"Provider=Microsoft.ACE.OLEDB.12.0;Data Source=C:\data\pipe.accdb; Persist Security Info=False;",
                DBConnectionFactory.GetDBConnectionString(DBConnectionType.Access, true, @"C:\data\pipe.accdb", "", "", ""));
            Assert.Equal("Data Source=S1;Initial Catalog=Insp;User Id=sa;Password=pw;",
                DBConnectionFactory.GetDBConnectionString(DBConnectionType.SQLServer, false, "Insp", "S1", "sa", "pw"));
            // With user and password both empty, SQL Server gets integrated security instead of
            // empty credentials.
            Assert.Equal("Data Source=S1;Initial Catalog=Insp;Integrated Security=SSPI;",
                DBConnectionFactory.GetDBConnectionString(DBConnectionType.SQLServer, false, "Insp", "S1", "", ""));
            // For Lucity the server argument becomes the Data Source and the database argument
            // goes unused. For Directory the folder is passed as the database argument.
            Assert.Equal("Provider=Lucity;Data Source=http://ams;User Id=u;Password=p;",
                DBConnectionFactory.GetDBConnectionString(DBConnectionType.Lucity, false, "", "http://ams", "u", "p"));
            Assert.Equal("Provider=Directory;Data Source=/media/insp;",
                DBConnectionFactory.GetDBConnectionString(DBConnectionType.Directory, false, "/media/insp", "", "", ""));
        }

        [Fact]
        public void ConnectionTypeIsAccessOnlyForJetOrAce()
        {
            // Only a Jet or ACE provider marks a string as Access. Any other provider, even a
            // non-SQL one as in the next line, is reported as SQLServer.
            Assert.Equal(DBConnectionType.Access, DBConnectionFactory.GetConnectionType("Provider=Microsoft.ACE.OLEDB.12.0;Data Source=a.accdb;"));
            Assert.Equal(DBConnectionType.SQLServer, DBConnectionFactory.GetConnectionType("Provider=Cityworks;Data Source=x;"));
            // The overload that takes a connection object gives the same answer. Constructing a
            // SqlConnection only parses the string and contacts no server.
            Assert.Equal(DBConnectionType.SQLServer, DBConnectionFactory.GetConnectionType(new SqlConnection("Data Source=S1;Initial Catalog=Insp;Integrated Security=SSPI;")));
        }

        [Fact]
        public void ParseConnectionKeepsAnEqualsSignInsideThePassword()
        {
            // Each value keeps everything after its key's first equals sign, so Password=a=b
            // yields a=b. The trailing semicolon adds no entry, leaving 4 parts.
            var parts = DBConnectionFactory.ParseConnection("Data Source=S1;Initial Catalog=Insp;User Id=sa;Password=a=b;");

            Assert.Equal(4, parts.Count);
            Assert.Equal("S1", parts["Data Source"]);
            Assert.Equal("Insp", parts["Initial Catalog"]);
            Assert.Equal("a=b", parts["Password"]);
        }

        [Fact]
        public void AccessPathIsTheDataSource()
        {
            Assert.Equal(@"C:\data\pipe.mdb", DBConnectionFactory.GetAccessPath(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=C:\data\pipe.mdb;User Id=admin;Password=;"));
            // With no Data Source key the result is an empty string, not null or an exception.
            Assert.Equal("", DBConnectionFactory.GetAccessPath("Initial Catalog=Insp;"));
        }

        [Fact]
        public void PasswordInsideAConnectionStringIsEncryptedAndDecrypted()
        {
            string clear = "Data Source=S1;Initial Catalog=Insp;User Id=sa;Password=pw;";

            string encrypted = DBConnectionFactory.EncryptDBConnectionString(clear);

            // Only the Password value is replaced; every other pair and the trailing semicolon
            // stay as they were, so decrypting returns the exact input.
            Assert.Equal("Data Source=S1;Initial Catalog=Insp;User Id=sa;Password=" + ITCrypto.Encrypt("pw", true) + ";", encrypted);
            Assert.Equal(clear, DBConnectionFactory.DecryptDBConnectionString(encrypted));
            // An empty password is left as it is.
            Assert.Equal("User Id=admin;Password=;", DBConnectionFactory.EncryptDBConnectionString("User Id=admin;Password=;"));
        }

        [Fact]
        public void IDFieldsAreListedByTableIgnoringCase()
        {
            // Table names match regardless of case, but exactly: MLI starts with ML yet gets no
            // fields.
            Assert.Equal(new[] { "ML_Name", "US_MH", "DS_MH" }, DBConnectionFactory.GetIDFields("ML"));
            Assert.Equal(new[] { "MH_Name" }, DBConnectionFactory.GetIDFields("mh"));
            Assert.Equal(new[] { "L_Name" }, DBConnectionFactory.GetIDFields("L"));
            Assert.Empty(DBConnectionFactory.GetIDFields("MLI"));
        }

        [Fact]
        public void SqlServerGetsSqlClientConnectionAndAdapter()
        {
            string conString = "Data Source=S1;Initial Catalog=Insp;User Id=sa;Password=pw;";

            // The connection is created but never opened, so no server is needed; the using block
            // disposes it.
            using (var con = DBConnectionFactory.CreateDBConnection(conString))
            {
                Assert.IsType<SqlConnection>(con);
                Assert.Equal(conString, con.ConnectionString);
            }
            Assert.IsType<SqlDataAdapter>(DBConnectionFactory.CreateDBAdapter(DBConnectionType.SQLServer));
        }

        [Fact]
        public void AccessConnectionFromAnMdbPathAndDirectoryFromAFolder()
        {
            ITDBHelper helper = new ITDBHelper();

            // In these two calls the .mdb path yields Access and the folder path yields Directory;
            // the name given is kept as connectionName.
            ITDBConnection access = helper.CreateITDBConnection("Pipes", "/data/pipe.mdb", false);
            ITDBConnection folder = helper.CreateITDBConnection("Media", "/data/media", false);

            Assert.Equal(DBConnectionType.Access, access.dbType);
            Assert.Equal("Pipes", access.connectionName);
            Assert.Equal("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=/data/pipe.mdb;User Id=admin;Password=;", access.connectionString);
            Assert.Equal(DBConnectionType.Directory, folder.dbType);
            Assert.Equal("Provider=Directory;Data Source=/data/media;", folder.connectionString);
            // No database answers there, so nothing is read from one.
            Assert.Empty(access.dbAbsolutePaths);
            Assert.Null(access.TemplateID);
            Assert.False(folder.conAvilable);
        }
    }
}
