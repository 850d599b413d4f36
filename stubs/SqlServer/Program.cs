// A stand-in for Microsoft SQL Server, for this project's programs and tests: a TDS 7.4 server on 127.0.0.1 that runs
// the T-SQL it receives on SQLite. Start: dotnet run --project stubs/SqlServer -- --port 1433 --data <folder> database/*.sql
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using SqlServerStandIn.Sql;
using SqlServerStandIn.Tds;

namespace SqlServerStandIn
{
    public static class Program
    {
        const string Usage = "usage: SqlServer --port N --data FOLDER [--user U] [--password P] [--catalogs A,B] [script.sql …]\n" +
            "A new data folder gets one SQLite file per catalog, each loaded with the scripts in order (split on lines that are just GO);\n" +
            "an existing one keeps its data and the scripts are not run.";

        public static int Main(string[] args)
        {
            int port = 1433;
            string data = null, user = "soltenix", password = "Soltenix.2026";
            var catalogs = new List<string> { "SOLTENIX", "SOLTENIX_CENTRAL" };
            var scripts = new List<string>();
            for (int i = 0; i < args.Length; i++)
            {
                string Next() => i + 1 < args.Length ? args[++i] : throw new ArgumentException(Usage);
                switch (args[i])
                {
                    case "--port": port = int.Parse(Next()); break;
                    case "--data": data = Next(); break;
                    case "--user": user = Next(); break;
                    case "--password": password = Next(); break;
                    case "--catalogs": catalogs = Next().Split(',', StringSplitOptions.RemoveEmptyEntries).ToList(); break;
                    case "-h": case "--help": Console.WriteLine(Usage); return 0;
                    default: scripts.Add(args[i]); break;
                }
            }
            if (data == null) { Console.Error.WriteLine(Usage); return 2; }
            data = Path.GetFullPath(data);
            if (!Directory.Exists(data) || Directory.GetFiles(data, "*.db").Length == 0)
            {
                var loading = data.TrimEnd('/') + ".loading";
                if (Directory.Exists(loading)) Directory.Delete(loading, true);
                try { Load(new Server(loading, user, password), catalogs, scripts); }
                catch (TsqlException) { Directory.Delete(loading, true); return 1; }
                if (Directory.Exists(data)) Directory.Delete(data, true);
                Directory.Move(loading, data);
            }
            else Console.WriteLine($"Keeping the data in {data}.");
            var server = new Server(data, user, password);
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}, data {data}");
            while (true)
            {
                var client = listener.AcceptTcpClient();
                client.NoDelay = true;
                // Every connection is handed the first catalog of --catalogs as its default, where
                // SQL Server takes the default database of the login that connects.
                var conn = new TdsConnection(client.GetStream(), server, catalogs[0]);
                new Thread(conn.Run) { IsBackground = true }.Start();
            }
        }

        sealed class NoResults : IResults
        {
            public void Columns(List<Column> cols) { }
            public void Row(object[] values) { }
            public void Done(ushort curCmd, long? count) { }
        }

        /// <summary>Creates each catalog and runs every script in it, batch by batch.</summary>
        static void Load(Server server, List<string> catalogs, List<string> scripts)
        {
            foreach (var name in catalogs)
            {
                var cat = server.Create(name);
                using var session = new Session(server, cat);
                var interp = new Interpreter(session, new NoResults());
                foreach (var file in scripts)
                {
                    session.Use(name); // a script that USEs another catalog stays there until its own end
                    var text = File.ReadAllText(file);
                    var batches = Regex.Split(text, @"^[ \t]*GO[ \t]*;?[ \t]*\r?$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
                    int line = 1;
                    foreach (var batch in batches)
                    {
                        try { if (batch.Trim().Length > 0) interp.ExecuteBatch(batch); }
                        catch (TsqlException e)
                        {
                            int first = line + batch.Substring(0, batch.Length - batch.TrimStart().Length).Count(c => c == '\n');
                            Console.Error.WriteLine($"{file}: batch starting at line {first}, catalog {name}: error {e.Number}: {e.Message}");
                            throw;
                        }
                        line += batch.Count(c => c == '\n');
                    }
                }
                Console.WriteLine($"Catalog {name}: loaded {scripts.Count} script(s).");
            }
        }
    }
}
