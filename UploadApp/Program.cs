/*
 * Runs a console loop that periodically pushes pending status changes from a SQL Server queue
 * table to a web portal. Main minimizes the console, starts a repeating timer and waits for Enter,
 * while each tick calls DoPortalWebPost unless the previous tick is still running, guarded by the
 * shared vEnEjecucion flag. DoPortalWebPost builds a connection string from app settings, reads
 * the unsent rows plus the portal key and endpoint from a config table, and then posts each row
 * through Post. Depending on the reply, a row is archived and deleted, or left pending with an
 * error note for the next tick.
 */
using Soltenix.Comun.Utils;
using Soltenix.Poco.Modelos;
using Soltenix.UploadApp;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Timers;

namespace UploadApp
{
    class Program
    {
        /// <summary>
        /// Created by SetTimer and stopped in Main, so Main needs SetTimer to have run before Enter
        /// is pressed.
        /// </summary>
        private static System.Timers.Timer aTimer;
        /// <summary>
        /// Holds 0 while idle and 1 while a tick is working. It is changed only through
        /// Interlocked, so ticks on different thread-pool threads agree on its value.
        /// </summary>
        private static int vEnEjecucion = 0;
        [DllImport("user32.dll")] public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        [DllImport("user32.dll")] private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
        private static bool Visible = false;
        public static void Main(string[] args)
        {
            // Looks up this process's own console window by its current title so it can be
            // minimized. If no window matches, nothing happens.
            // user32.dll exists only on Windows: under Mono elsewhere the call throws EntryPointNotFoundException, so
            // there the console is left as it is.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                var hWnd = FindWindow(null, Console.Title);
                if (hWnd != IntPtr.Zero)
                {
                    ShowWindow(hWnd, 2 /*Minim = 2*/);
                }
            }
                Console.WriteLine("Update Pos Console App is runing...");
                SetTimer();
                Console.WriteLine("\nPress the Enter key to exit the application...\n");
                Console.WriteLine("The application started at {0:HH:mm:ss.fff}",DateTime.Now);
                // Blocks the main thread while the timer fires on thread-pool threads, so syncing
                // keeps running until Enter is pressed.
                Console.ReadLine();
                aTimer.Stop();
                aTimer.Dispose();
            Console.WriteLine("Terminating the application...");            
        }
        // 1000 = 1 segundo
        private static void SetTimer()
        {
            string vTiempoSinc = System.Configuration.ConfigurationManager.AppSettings["TiempoEsperaSinc"];
            double vInterval = (Convert.ToDouble(vTiempoSinc)) * 1000;
            // Create a timer with the configured interval.
            aTimer = new System.Timers.Timer(vInterval);
            // Hook up the Elapsed event for the timer. 
            aTimer.Elapsed += OnTimedEvent;
            // AutoReset repeats the event every interval. A tick that arrives while the previous
            // run is still working is skipped.
            aTimer.AutoReset = true;
            aTimer.Enabled = true;
        }
        private static void OnTimedEvent(Object source, ElapsedEventArgs e)
        {
            // Atomically sets the flag to 1 only if it was 0 and returns the old value. A nonzero
            // result means another tick owns the run, so this tick returns without doing anything.
            if (System.Threading.Interlocked.CompareExchange(ref vEnEjecucion, 1, 0) != 0)
            {
                return;
            }
            try
            {
                Console.WriteLine("Iniciando {0:HH:mm:ss.fff}...", e.SignalTime);
                DoPortalWebPost();
            }
            finally
            {
                // Reset in finally so that an exception from the run cannot leave the flag at 1
                // and block every later tick.
                System.Threading.Interlocked.Exchange(ref vEnEjecucion, 0);
            }
        }
        /// <summary>
        /// Binds the three values that identify a queue row. The update, history copy and delete
        /// all use this same key, so they touch the same rows. A null Estado is sent as DBNull.
        /// </summary>
        private static void AgregarParametros(SqlCommand pCmd, DatosPostPortalWebDto pDatos)
        {
            pCmd.Parameters.AddWithValue("@Factura", pDatos.Factura);
            pCmd.Parameters.AddWithValue("@PortalId", pDatos.PortalId);
            pCmd.Parameters.AddWithValue("@Estado", (object)pDatos.Estado ?? DBNull.Value);
        }
        private static void DoPortalWebPost()
        {
            string url = string.Empty;
            try
            {
                string vServer = System.Configuration.ConfigurationManager.AppSettings["Server"];//Server
                string vDataBase = System.Configuration.ConfigurationManager.AppSettings["DataBase"];//BD
                string vUser = System.Configuration.ConfigurationManager.AppSettings["User"];//User
                string vPass = System.Configuration.ConfigurationManager.AppSettings["Pass"];//prop
                string vServidorEspejo = System.Configuration.ConfigurationManager.AppSettings["ServidorEspejo"];

                var vConStr = string.Empty;
                var vConStrEntity = string.Empty;
                var vQrCodeMD5 = string.Empty;

                // If building fails, for example because Decrypt throws, vConStr stays empty. Open
                // then throws, the outer catch reports it, and the tick ends without work.
                try {
                    SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
                    builder.DataSource = vServer;
                    builder.InitialCatalog = vDataBase;
                    builder.UserID = Seguridad.Decrypt(vUser);
                    builder.Password = Seguridad.Decrypt(vPass);
                    // Readers from earlier commands are never closed, so the connection must allow
                    // several active result sets or each later ExecuteReader on it would throw.
                    builder.MultipleActiveResultSets = true;
                    // Measured in seconds.
                    builder.ConnectTimeout = 600;
                    vConStr = builder.ToString();
                   vConStrEntity = @"metadata=""res://*/Entity Manager.SoltenixRennonoModel.csdl|res://*/Entity Manager.SoltenixRennonoModel.ssdl|res://*/Entity Manager.SoltenixRennonoModel.msl"";provider=System.Data.SqlClient;provider connection string=""" + vConStr + @"""";
                }
                catch { /* Continue */ }
                List<DatosPostPortalWebDto> vListDatosWebPostDto = new List<DatosPostPortalWebDto>();
                using (SqlConnection con = new SqlConnection(vConStr))
                {
                    // Only unsent rows are read, oldest attempt first, so rows that failed
                    // recently move behind ones not tried lately.
                    string sqlQuery = "SELECT [Accion] as Estado, [NroFactura] as Factura, [PortalId] as PortalId FROM[SOLTENIX].[EnvioWebPost] where Enviado = 0 order by FechaUltimoInt";
                    SqlCommand cmd = new SqlCommand(sqlQuery, con);
                    con.Open();
                    SqlDataReader rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        var vDatosWebPost = new DatosPostPortalWebDto() { 
                            Estado = rdr["Estado"].ToString(),
                            Factura = Convert.ToInt32(rdr["Factura"]),
                            PortalId = Convert.ToInt32(rdr["PortalId"]) };
                        vListDatosWebPostDto.Add(vDatosWebPost);
                    }

                    // Both scalar subqueries return exactly one row. A missing config variable
                    // comes back as DBNull, whose ToString gives an empty string.
                    sqlQuery = "select (select valor from soltenix.config where Variable = 'WC_LLAVEPORTAL') as WC_LLAVEPORTAL, (select valor from soltenix.config where Variable = 'WC_WEBAPIPORTAL') as WC_WEBAPIPORTAL";
                    cmd = new SqlCommand(sqlQuery, con);
                    rdr = cmd.ExecuteReader();
                    while (rdr.Read())
                    {
                        vQrCodeMD5 = rdr["WC_LLAVEPORTAL"].ToString();
                        url = rdr["WC_WEBAPIPORTAL"].ToString();
                    }

                    // With nothing pending, no key is computed and no request is sent.
                    if (vListDatosWebPostDto.Count > 0)
                    {
                        // The bearer key is the MD5 of the portal key followed by today's date as
                        // yyyyMMdd, so it changes daily. It is computed once per run.
                        var vFechaToken = DateTime.Now.ToString("yyyyMMdd");
                        var vLlaveAutorizacion = Seguridad.GetMD5(vQrCodeMD5 + vFechaToken);
                        vListDatosWebPostDto.ForEach(x =>
                        {
                            // Rows are posted one at a time in query order, and each DTO is
                            // serialized as the request body.
                            var vRespuestaPost = Post(url, vLlaveAutorizacion, x);
                            // When Post fails it returns text starting with "Exeption:", which is
                            // not JSON. Deserializing it throws, and the row is then handled as a
                            // failed send.
                            PostRespDto vPostRespDto = null;
                            try
                            {
                                vPostRespDto = Newtonsoft.Json.JsonConvert.DeserializeObject<PostRespDto>(vRespuestaPost);
                            }
                            catch (JsonException) { }

                            sqlQuery = string.Empty;
                            if (vPostRespDto != null && vPostRespDto.data.status)
                            {
                                // On success the row is first marked sent with an OK note and then
                                // copied to the history table, so the archived copy carries
                                // Enviado = 1. It is removed last.
                                sqlQuery = @"update [SOLTENIX].[EnvioWebPost] set Enviado = 1, Respuesta = CONCAT(Respuesta,'-','OK'),FechaUltimoInt = GETDATE() where NroFactura = @Factura and PortalId = @PortalId and Accion = @Estado";                                
                                cmd = new SqlCommand(sqlQuery, con);
                                AgregarParametros(cmd, x);
                                rdr = cmd.ExecuteReader();
                                // SELECT * inserts by position, so EnvioWebPostHistorico must have
                                // the same columns in the same order as EnvioWebPost.
                                sqlQuery = @"INSERT INTO SOLTENIX.EnvioWebPostHistorico SELECT * FROM SOLTENIX.EnvioWebPost where PortalId = @PortalId and NroFactura = @Factura and Accion = @Estado";
                                cmd = new SqlCommand(sqlQuery, con);
                                AgregarParametros(cmd, x);
                                rdr = cmd.ExecuteReader();
                                // This delete is executed by the shared statements below.
                                sqlQuery = @"delete from [SOLTENIX].[EnvioWebPost] where NroFactura = @Factura and PortalId = @PortalId and Accion = @Estado";                                
                            }
                            else
                            {
                                // Enviado stays 0 so the row is retried on a later tick. The error
                                // text is appended to Respuesta on every failure, and
                                // FechaUltimoInt is refreshed.
                                sqlQuery = @"update [SOLTENIX].[EnvioWebPost] set Enviado = 0, Respuesta = CONCAT(Respuesta,'-','ERROR al enviar actualizacion de estados al servidor POS'),FechaUltimoInt = GETDATE() where NroFactura = @Factura and PortalId = @PortalId and Accion = @Estado";                                
                            }
                            // Runs either the delete from the success branch or the failure
                            // update.
                            cmd = new SqlCommand(sqlQuery, con);
                            AgregarParametros(cmd, x);
                            rdr = cmd.ExecuteReader();
                        });
                    }
                    con.Close();
                }
            }
            catch (Exception ex)
            {
                // url is still empty if the failure came before the config read. Any exception
                // inside ForEach also skips the remaining rows until the next tick.
                Console.WriteLine("Error en {0}: {1}", url, ex.Message);
            }
        }
        /// <summary>
        /// Sends objectRequest as JSON to the UrlWebApi setting followed by pRuta, with a Bearer
        /// header, and returns the response body. Any exception, including the WebException that
        /// GetResponse raises for non-success HTTP statuses, comes back as text prefixed with
        /// "Exeption: " instead of being thrown.
        /// </summary>
        private static string Post<T>(string pRuta, string pLlaveAutorizacion, T objectRequest)
        {
            string result = string.Empty;
            string vUrlWebApiHttps = string.Empty;

            vUrlWebApiHttps = System.Configuration.ConfigurationManager.AppSettings["UrlWebApi"];

            try
            {
                var json = JsonConvert.SerializeObject(objectRequest);

                WebRequest request = WebRequest.Create(vUrlWebApiHttps + pRuta);

                ASCIIEncoding encoding = new ASCIIEncoding();
                // ASCIIEncoding replaces each non-ASCII character with '?', so one byte per
                // character is sent and ContentLength matches the string length.
                byte[] bytes = encoding.GetBytes(json);
                request.Method = "POST";
                request.PreAuthenticate = true;
                request.ContentType = "application/json;charset=utf-8";
                request.ContentLength = bytes.Length;

                // Add authentication to request  
                request.Headers.Add(HttpRequestHeader.Authorization, "Bearer " + pLlaveAutorizacion);

                Stream requestStream = request.GetRequestStream();
                requestStream.Write(bytes, 0, bytes.Length);

                HttpWebResponse response = (HttpWebResponse)request.GetResponse();

                using (var streamReader = new StreamReader(response.GetResponseStream()))
                {
                    result = streamReader.ReadToEnd();
                }

                return result;
            }
            catch (Exception ex)
            {
                return "Exeption: " + ex.Message;
            }
        }
    }
}
