// Stand-in for the OLE DB Jet provider, whose classes Mono does not implement. It is compiled into
// the site's own assembly, so the page's System.Data.OleDb lines bind to it. The file name, less its
// extension, of the connection string's Data Source names the connection string setting that is
// opened instead; the SQL runs unchanged.
using System.Configuration;
using System.Data.Common;
using System.IO;
using System.Linq;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        public OleDbConnection(string connectionString)
        {
            var dataSource = (string)new DbConnectionStringBuilder { ConnectionString = connectionString }["Data Source"];
            Setting = ConfigurationManager.ConnectionStrings[Path.GetFileNameWithoutExtension(dataSource.Split('\\', '/').Last())];
        }

        internal ConnectionStringSettings Setting { get; }
    }

    public class OleDbCommand
    {
        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        internal string CommandText { get; }
        internal OleDbConnection Connection { get; }
    }

    public class OleDbDataAdapter
    {
        public OleDbCommand SelectCommand { get; set; }

        public int Fill(DataTable dataTable)
        {
            var setting = SelectCommand.Connection.Setting;
            using (var connection = DbProviderFactories.GetFactory(setting.ProviderName).CreateConnection())
            using (var command = connection.CreateCommand())
            {
                connection.ConnectionString = setting.ConnectionString;
                command.CommandText = SelectCommand.CommandText;
                connection.Open();
                var count = dataTable.Rows.Count;
                using (var reader = command.ExecuteReader())
                    dataTable.Load(reader);
                return dataTable.Rows.Count - count;
            }
        }
    }
}
