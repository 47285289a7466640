// Stands in for the FastReport report engine (namespace FastReport.Data): a design's SQL Server
// connection, which this stand-in never opens.
namespace FastReport.Data
{
    public class MsSqlDataConnection : Base
    {
        public string ConnectionString { get; set; }
    }
}
