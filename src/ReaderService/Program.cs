/*
 * Runs as a Windows service through Topshelf, which starts a web server on localhost port 3000 and
 * stops it along with the service. Requests reach GetResult, which opens an ODBC connection from
 * the myConn connection string, runs one parameterized query and returns the row's columns as a
 * flat list of strings.
 */
namespace ReaderService
{
    using System.Configuration;
    using System.Data.Odbc;
    using System.Collections.Generic;

    using Topshelf;

    public class Program
    {
        static void Main(string[] args)
        {
            // Makes extra code-page encodings available to the process before anything else runs.
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
            // Nastavení konfigurace služby

            HostFactory.Run(configurator =>
                {
                    configurator.Service<WebServer>(s =>
                    {
                        s.ConstructUsing(name => new WebServer());

                        s.WhenStarted(tc => tc.Start("http://localhost:3000"));
                        s.WhenStopped(tc => tc.Stop());
                    });
                    configurator.RunAsLocalSystem();
                    configurator.SetDescription("Reader Service - create webserver to get price and name from Sybase");
                    configurator.SetDisplayName("Reader Service Pellenia");
                    configurator.SetServiceName("Reader Service Pellenia");
                });

        }
        
        // get data from Sybase
        public static List<string> GetResult(string eancode)
        {
            string connectionString = ConfigurationManager.ConnectionStrings["myConn"].ConnectionString;

            List<string> _data = new List<string>();

            // nastavení připojení na databázi Sybase
            using (OdbcConnection conn = new OdbcConnection(connectionString))
            {
                // přípravá příkazu SQL
                var command = conn.CreateCommand();
                // FIRST limits the result to one row; LIKE lets wildcards in the code match, and
                // ORDER BY ean picks the lowest matching code.
                command.CommandText = "SELECT FIRST nazev2, sce FROM cis29zbo WITH (nolock) WHERE ean like ? ORDER BY ean";
                // přidání parametru pro hledání
                command.Parameters.Add("@ean", OdbcType.Text).Value = eancode;

                conn.Open();
                using (OdbcDataReader reader = command.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            // Columns are added in select order, so a hit gives two strings,
                            // nazev2 then sce.
                            for (int i = 0; i < reader.FieldCount; i++)
                            {
                                _data.Add(reader[i].ToString());
                            }
                        }
                    }
                    else
                    {
                        // With no match the list still has two entries, the message and an empty
                        // string, matching the shape of a hit.
                        _data.Add("Toto zboží není v nabídce.");
                        _data.Add("");
                    }


                }
                conn.Close();
            }
            return _data;
        }

    }
}
