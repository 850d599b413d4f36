using System;
using System.Collections.Generic;
using System.Data;
using Soltenix.Comun.Utils;
using Soltenix.Poco.Entity_Manager;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace Soltenix.Tests
{
    /// <summary>
    /// Starts the SQL Server stand-in with a fresh data folder loaded from database/ on the port that the test's
    /// appSettings name (Server, ServerCentral: a port kept for the tests), so ConexionBDCOI gives the Managers its
    /// connection strings.
    /// </summary>
    public sealed class ServidorSql : IDisposable
    {
        public static readonly string Raiz = BuscarRaiz();
        readonly Process _proceso;
        readonly string _carpeta = Path.Combine(Path.GetTempPath(), "soltenix-pruebas-" + Guid.NewGuid().ToString("N"));

        public ServidorSql()
        {
            string puerto = ConfigurationManager.AppSettings["Server"].Split(',')[1];
            // Fails here, not at the first query, when something else holds the port.
            var libre = new TcpListener(IPAddress.Loopback, int.Parse(puerto));
            libre.Start();
            libre.Stop();

            string dll = Path.Combine(Raiz, "stubs", "SqlServer", "bin", "Release", "net10.0", "SqlServerStandIn.dll");
            string scripts = string.Join(" ", Directory.GetFiles(Path.Combine(Raiz, "database"), "*.sql").OrderBy(f => f, StringComparer.Ordinal).Select(f => "\"" + f + "\""));
            _proceso = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --port {puerto} --data \"{_carpeta}\" {scripts}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            string linea;
            while ((linea = _proceso.StandardOutput.ReadLine()) != null && !linea.Contains("listening")) { }
            if (linea == null)
                throw new InvalidOperationException("The SQL Server stand-in did not start: " + _proceso.StandardError.ReadToEnd());
        }

        static string BuscarRaiz()
        {
            var carpeta = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(carpeta.FullName, "Soltenix.sln")))
                carpeta = carpeta.Parent;
            return carpeta.FullName;
        }

        public void Dispose()
        {
            if (!_proceso.HasExited)
                _proceso.Kill();
            _proceso.WaitForExit();
            Directory.Delete(_carpeta, true);
        }
    }

    /// <summary>The tests' own SQL on the branch catalog, through ConexionBDCOI's settings.</summary>
    static class Consultas
    {
        internal static void Sql(string sql) { using (var c = new EVNETECEntities(ConexionBDCOI.CadenaConexion())) c.Database.ExecuteSqlCommand(sql); }
        internal static T Uno<T>(string sql) { using (var c = new EVNETECEntities(ConexionBDCOI.CadenaConexion())) return c.Database.SqlQuery<T>(sql).First(); }
        internal static List<T> L<T>(params T[] x) => x.ToList();
        internal static string Columna(DataTable t, string col) => t == null ? null : string.Join(",", t.Rows.Cast<DataRow>().Select(r => r[col]));
    }

    [CollectionDefinition("Sql")]
    public class ColeccionSql : ICollectionFixture<ServidorSql> { }
}
