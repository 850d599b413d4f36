using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Xml.Linq;
using Xunit;

namespace Soltenix.Tests
{
    /// <summary>UploadApp started as the README starts it, with its settings pointed at the tests' stand-ins.</summary>
    [Collection("Sql")]
    public class UploadAppTests
    {
        static object Escalar(string cadena, string sql)
        {
            using (var con = new SqlConnection(cadena))
            using (var cmd = new SqlCommand(sql, con))
            {
                con.Open();
                return cmd.ExecuteScalar();
            }
        }

        [Fact]
        public void UploadApp_EnviaLosEstadosAlPortalYGuardaLosRechazados()
        {
            string cadena = $"Data Source={ConfigurationManager.AppSettings["Server"]};Initial Catalog=SOLTENIX;User ID=soltenix;Password=Soltenix.2026";
            Escalar(cadena, @"INSERT INTO SOLTENIX.EnvioWebPost (NroPedido, PortalId, NroFactura, Accion, Enviado, Respuesta, FechaUltimoInt)
                              VALUES (1, 1, 501, N'Facturado', 0, N'Nuevo', GETDATE()), (2, 3, 502, N'Facturado', 0, N'Nuevo', GETDATE()),
                                     (3, 7, 503, N'Facturado', 0, N'Nuevo', GETDATE())");

            // The built program, its App.config naming the tests' stand-ins, run every second until the portal has its rows.
            Ejecuta(ConfigurationManager.AppSettings["UrlWebApi"], () => Convert.ToInt32(Escalar(cadena, "SELECT COUNT(*) FROM SOLTENIX.EnvioWebPost")) > 1);

            // The two known portals took their rows: moved to the history as sent, and deleted.
            Assert.Equal(2, Convert.ToInt32(Escalar(cadena, "SELECT COUNT(*) FROM SOLTENIX.EnvioWebPostHistorico WHERE NroFactura IN (501, 502) AND Enviado = 1")));
            // The unknown portal refused its row: it stays unsent, with the error appended.
            Assert.Equal(1, Convert.ToInt32(Escalar(cadena, "SELECT COUNT(*) FROM SOLTENIX.EnvioWebPost")));
            Assert.Contains("ERROR al enviar", (string)Escalar(cadena, "SELECT Respuesta FROM SOLTENIX.EnvioWebPost WHERE NroFactura = 503 AND Enviado = 0"));

            // With the portal unreachable, a run still marks the row as a failed send.
            string respuesta = (string)Escalar(cadena, "SELECT Respuesta FROM SOLTENIX.EnvioWebPost WHERE NroFactura = 503");
            Ejecuta("http://127.0.0.1:1/", () => (string)Escalar(cadena, "SELECT Respuesta FROM SOLTENIX.EnvioWebPost WHERE NroFactura = 503") == respuesta);
            Assert.StartsWith(respuesta + "-ERROR al enviar", (string)Escalar(cadena, "SELECT Respuesta FROM SOLTENIX.EnvioWebPost WHERE NroFactura = 503"));
        }

        /// <summary>A copy of the built program whose App.config names the SQL stand-in and the given web API, run every second while the condition holds (a minute at most).</summary>
        static void Ejecuta(string pUrlWebApi, Func<bool> pMientras)
        {
            string origen = Path.Combine(ServidorSql.Raiz, "UploadApp", "bin", "Release", "net48");
            string carpeta = Path.Combine(Path.GetTempPath(), "uploadapp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(carpeta);
            foreach (string archivo in Directory.GetFiles(origen))
                File.Copy(archivo, Path.Combine(carpeta, Path.GetFileName(archivo)));
            string config = Path.Combine(carpeta, "UploadApp.exe.config");
            var xml = XDocument.Load(config);
            foreach (var ajuste in xml.Root.Element("appSettings").Elements("add"))
            {
                string clave = (string)ajuste.Attribute("key");
                if (clave == "Server")
                    ajuste.SetAttributeValue("value", ConfigurationManager.AppSettings[clave]);
                if (clave == "UrlWebApi")
                    ajuste.SetAttributeValue("value", pUrlWebApi);
                if (clave == "TiempoEsperaSinc")
                    ajuste.SetAttributeValue("value", "1");
            }
            xml.Save(config);

            using (new ServidorWebApis())
            {
                var programa = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(carpeta, "UploadApp.exe") + "\"")
                {
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true
                });
                var limite = DateTime.Now.AddSeconds(60);
                while (pMientras() && DateTime.Now < limite)
                    System.Threading.Thread.Sleep(500);
                programa.StandardInput.WriteLine();
                if (!programa.WaitForExit(10000))
                    programa.Kill();
            }
            Directory.Delete(carpeta, true);
        }
    }
}
