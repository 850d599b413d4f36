/*
 * Integration tests that start a local web-API process and drive two client service classes
 * against it over HTTP. ServidorWebApis launches the process on the configured URL and blocks
 * until it reports "listening". On Dispose it kills the process, so each test wraps its calls in a
 * using block. The invoicing test logs in first and reuses the token for every later call, and its
 * asserts depend on earlier steps: invoice numbers, repeated ids and annulment state. The vouchers
 * test first seeds rows into the central SQL Server catalog, then checks the API's replies and the
 * tables themselves.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Soltenix.Comun.Json;
using Soltenix.Gestor.Services;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Sfe;
using Xunit;

namespace Soltenix.Tests
{
    /// <summary>
    /// Starts the web-API stand-in (stubs/WebApis, built) with the given options, as the README starts it, on the port
    /// of the test's appSetting UrlWebApi (a port kept for the tests), which ClienteWebApi puts before its routes.
    /// </summary>
    public sealed class ServidorWebApis : IDisposable
    {
        /// <summary>
        /// Handle of the launched server; Dispose ends it and waits for it to exit.
        /// </summary>
        readonly Process _proceso;
        public string Url { get; }

        public ServidorWebApis(params string[] opciones)
        {
            // Trimming a trailing slash lets the same value serve as the --urls argument and as
            // the base the clients prefix to their routes. A missing key gives null, and then
            // TrimEnd throws.
            Url = ConfigurationManager.AppSettings["UrlWebApi"].TrimEnd('/');

            // Points at a Release build under ServidorSql.Raiz; nothing here builds it, so the DLL
            // must already exist.
            string dll = Path.Combine(ServidorSql.Raiz, "stubs", "WebApis", "bin", "Release", "net10.0", "WebApis.dll");
            // Each option is wrapped in quotes so that a value with spaces, such as a connection
            // string, stays one argument: ("--sql", "a b") becomes "--sql" "a b", each in quotes.
            string argumentos = string.Join(" ", opciones.Select(o => "\"" + o + "\""));
            // UseShellExecute must be false for the output redirection, which the constructor
            // needs in order to read the startup lines.
            _proceso = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --urls {Url} {argumentos}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            string linea;
            // Reads and discards lines until one contains "listening" or the stream ends. The
            // constructor returns only once the server accepts requests, so the first call in a
            // test cannot race its startup.
            while ((linea = _proceso.StandardOutput.ReadLine()) != null && !linea.Contains("listening")) { }
            // A null line means standard output closed before the ready message, so whatever was
            // written to standard error becomes the exception text.
            if (linea == null)
                throw new InvalidOperationException("The web-API stand-in did not start: " + _proceso.StandardError.ReadToEnd());
        }

        public void Dispose()
        {
            // Kill only a running process; WaitForExit then holds the test until the port is
            // released, because every test reuses the same URL.
            if (!_proceso.HasExited)
                _proceso.Kill();
            _proceso.WaitForExit();
        }
    }

    /// <summary>
    /// The SFE invoicing service through FacturarKrakenServices, as the sale and the SFE menu call it.
    /// </summary>
    public class KrakenServicesTests
    {
        /// <summary>
        /// The second detail line is fixed at 1 × 8 = 8, while the first takes its quantity, price
        /// and subtotal separately. A test can therefore send a subtotal that disagrees with
        /// quantity × price, for example 2 × 15.5 sent with 30 instead of 31.
        /// </summary>
        static FacturaRequestKrakenDto Factura(string id, decimal cantidad, decimal precio, decimal subtotal) => new FacturaRequestKrakenDto
        {
            id = id,
            branchNumber = 1,
            customerCode = "0001",
            paymentMethodType = 1,
            currencyIso = 1,
            exchangeRate = 1,
            userCode = "CAJERO",
            documentTypeCode = 1,
            documentNumber = "4589632",
            name = "PEREZ",
            invalidNit = true,
            details = new List<FacturaDetalleKrakenDto>
            {
                new FacturaDetalleKrakenDto { concept = "POLLO", productCode = "201001", quantity = cantidad, unitPrice = precio, subtotal = subtotal, sequence = 1 },
                new FacturaDetalleKrakenDto { concept = "SODA", productCode = "201002", quantity = 1, unitPrice = 8, subtotal = 8, sequence = 2 }
            }
        };

        [Fact]
        public void Kraken_LoginFacturaEstadoYAnulacion()
        {
            // These options set the accepted product codes, the login credentials and the issuer
            // NIT that later asserts expect in the QR string.
            using (var api = new ServidorWebApis("--homologados", "201001,201002", "--kraken-usuario", "cajero01", "--kraken-clave", "Clave.2026", "--nit-emisor", "1020304050"))
            {
                var servicios = new FacturarKrakenServices(15000);

                // Login: a wrong password is refused; the right one gives the token the other calls carry.
                Assert.ThrowsAny<Exception>(() => servicios.LoginKraken(api.Url, new LoginKrakenDto { username = "cajero01", password = "otra" }));
                // The login reply is JSON; only its id_token is kept, and every later call sends
                // it.
                string token = SerializarJson.DesSerializar<TokenKrakenDto>(
                    servicios.LoginKraken(api.Url, new LoginKrakenDto { username = "cajero01", password = "Clave.2026", rememberMe = false })).id_token;
                Assert.False(string.IsNullOrEmpty(token));
                // Appending one character to a valid token must make the server refuse the
                // invoice, which shows it checks the token and does not just require one.
                Assert.ThrowsAny<Exception>(() => servicios.EnvioFacturaKraken(api.Url, token + "x", Factura("F-1", 2, 15.5m, 31)));

                // An invoice: the reply passes the sale's checks ("externalId", no "error", no problem "type"+"title").
                string texto = servicios.EnvioFacturaKraken(api.Url, token, Factura("F-1", 2, 15.5m, 31));
                Assert.Contains("externalId", texto);
                Assert.DoesNotContain("error", texto);
                Assert.False(texto.Contains("type") && texto.Contains("title"));
                var primera = SerializarJson.DesSerializar<FacturaKrakenResponseDto>(texto);
                Assert.Equal("F-1", primera.externalId);
                Assert.Equal(1, primera.invoiceNumber);
                Assert.Equal("ONLINE", primera.emissionType);
                // The CUF must be uppercase hexadecimal and at least 30 characters long.
                Assert.Matches("^[0-9A-F]{30,}$", primera.cuf);
                // The last 15 characters of the CUFD must also end the CUF.
                Assert.EndsWith(primera.cufd.Substring(primera.cufd.Length - 15), primera.cuf);
                Assert.Contains("cuf=" + primera.cuf, primera.qrcodeString);
                Assert.Contains("nit=1020304050", primera.qrcodeString);
                Assert.False(string.IsNullOrEmpty(primera.legend));
                // The emission date must fall within five minutes of the local clock.
                DateTime emision = Convert.ToDateTime(primera.emissionDate);
                Assert.InRange(emision, DateTime.Now.AddMinutes(-5), DateTime.Now.AddMinutes(5));

                // The same integration id gives back the same invoice; a new one is the next number with its own CUF.
                Assert.Equal(primera.cuf, SerializarJson.DesSerializar<FacturaKrakenResponseDto>(servicios.EnvioFacturaKraken(api.Url, token, Factura("F-1", 2, 15.5m, 31))).cuf);
                // F-2 is sent with 3 × 15.5 = 46.5, so its arithmetic holds. It gets number 2
                // because resending F-1 above returned the stored invoice without using up a
                // number.
                var segunda = SerializarJson.DesSerializar<FacturaKrakenResponseDto>(servicios.EnvioFacturaKraken(api.Url, token, Factura("F-2", 3, 15.5m, 46.5m)));
                Assert.Equal(2, segunda.invoiceNumber);
                Assert.NotEqual(primera.cuf, segunda.cuf);

                // Wrong arithmetic and products that are not homologated are refused (HTTP 400).
                Assert.ThrowsAny<Exception>(() => servicios.EnvioFacturaKraken(api.Url, token, Factura("F-3", 2, 15.5m, 30)));
                // The arithmetic here is 1 × 10 = 10 and valid, so the refusal can come only from
                // the replaced product code.
                var noHomologado = Factura("F-4", 1, 10, 10);
                noHomologado.details[0].productCode = "999999";
                Assert.ThrowsAny<Exception>(() => servicios.EnvioFacturaKraken(api.Url, token, noHomologado));

                // NIT check and homologated products.
                Assert.True(servicios.ValidaNitKraken(api.Url, "1020304050", token));
                // A value with letters is reported invalid instead of throwing.
                Assert.False(servicios.ValidaNitKraken(api.Url, "12AB", token));
                var productos = SerializarJson.DesSerializar<List<ProductosHomologadosResponseKrakenDto>>(
                    servicios.ValidaProductosHomologados(api.Url, new List<string> { "201001", "999999" }, token));
                // A homologated code comes back with an id; an unknown code is still listed but
                // with a null id.
                Assert.NotNull(productos.Single(p => p.productCode == "201001").id);
                Assert.Null(productos.Single(p => p.productCode == "999999").id);

                // State before and after the annulment, read as Facturar reads it.
                string estado = servicios.VerificaEstadoFacturaKraken(api.Url, new StatusFacturaDto { externalId = "F-1" }, token);
                Assert.Contains("\"invoiceState\":\"VALID\"", estado);
                servicios.AnularFactura(api.Url, new AnularFacturaRequestDto { externalId = "F-1", invoiceType = "1", siatReason = "1" }, token);
                estado = servicios.VerificaEstadoFacturaKraken(api.Url, new StatusFacturaDto { externalId = "F-1" }, token);
                Assert.Contains("\"invoiceState\":\"CANCELLED\"", estado);
                // A cancelled invoice keeps its original CUF.
                Assert.Equal(primera.cuf, SerializarJson.DesSerializar<FacturaKrakenResponseDto>(estado).cuf);
                Assert.Contains("\"invoiceState\":\"VALID\"", servicios.VerificaEstadoFacturaKraken(api.Url, new StatusFacturaDto { externalId = "F-2" }, token));
                // Annulling an invoice that is already cancelled is refused, as is querying an id
                // that was never sent.
                Assert.ThrowsAny<Exception>(() => servicios.AnularFactura(api.Url, new AnularFacturaRequestDto { externalId = "F-1", invoiceType = "1", siatReason = "1" }, token));
                Assert.ThrowsAny<Exception>(() => servicios.VerificaEstadoFacturaKraken(api.Url, new StatusFacturaDto { externalId = "no-existe" }, token));
            }
        }
    }

    /// <summary>
    /// The vouchers web API through ValesWebApiServices, answered from the vouchers tables of the central catalog of the
    /// SQL Server stand-in.
    /// </summary>
    [Collection("Sql")]
    public class ValesWebApiServicesTests
    {
        /// <summary>
        /// Passed both to the server (--token-vales) and with each client call; the last assert
        /// uses a different token to show it is checked.
        /// </summary>
        const string Token = "TokenValesPrueba";

        /// <summary>
        /// Each helper opens its own connection, with no transaction, and closes it at the end of
        /// the using block.
        /// </summary>
        static void Ejecutar(string cadena, string sql)
        {
            using (var con = new SqlConnection(cadena))
            using (var cmd = new SqlCommand(sql, con))
            {
                con.Open();
                cmd.ExecuteNonQuery();
            }
        }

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
        public void ValesWebApi_ReimpresionYCanjeDesdeLaBase()
        {
            string cadena = $"Data Source={ConfigurationManager.AppSettings["ServerCentral"]};Initial Catalog=SOLTENIX_CENTRAL;User ID=soltenix;Password=Soltenix.2026";
            // Expiry is always 30 days after the run date, so the seeded vouchers are current on
            // whatever day the test runs.
            string vence = DateTime.Today.AddDays(30).ToString("yyyyMMdd");
            // The same three rows, release 41 with QR codes 880001 to 880003, go into both tables.
            // Redemption must update the first table and remove the row from the second.
            foreach (var tabla in new[] { "ValesLiberados", "ValesLiberadosVigentes" })
                Ejecutar(cadena, $@"INSERT INTO SOLTENIX.{tabla} (CodReferencia, CodVale, CodTipoVale, CodCliente, NumLiberado, Valor, FechaInicio,
                        FechaExpiracion, Autorizado, Anulado, Canjeado, NumCanje, CodUsuario, IdFactur, CodSucursal, Observacion, CodValeQr, IdRegion, FacturaRespaldo)
                    VALUES (N'PRUEBA-WA', 1, N'1', N'0001', 41, 20, '20260101', '{vence}', 1, 0, 0, 0, N'0001', 0, N'', N'LOTE PRUEBA', 880001, 1, 0),
                           (N'PRUEBA-WA', 2, N'1', N'0001', 41, 20, '20260101', '{vence}', 1, 0, 0, 0, N'0001', 0, N'', N'LOTE PRUEBA', 880002, 1, 0),
                           (N'PRUEBA-WA', 3, N'1', N'0001', 41, 20, '20260101', '{vence}', 1, 0, 0, 0, N'0001', 0, N'', N'LOTE PRUEBA', 880003, 1, 0)");

            // Encrypt=False is added only to the server's copy of the connection string. The
            // "vales" prefix must match the one given to ValesWebApiServices.
            using (var api = new ServidorWebApis("--sql", cadena + ";Encrypt=False", "--token-vales", Token, "--prefijo-vales", "vales"))
            {
                var servicios = new ValesWebApiServices("vales");

                // The reprint list of the release: the three vouchers with their type and customer.
                var respuesta = servicios.ObtieneReimpreValeValorWebApi(Token, "0001", "41", true);
                // Success 0 is the value these asserts treat as a good reply; the list itself
                // comes back as JSON in Data.
                Assert.Equal(0, respuesta.Success);
                var vales = SerializarJson.DesSerializar<List<ValeLiberadoProductoQrDto>>(respuesta.Data);
                Assert.Equal(new long[] { 880001, 880002, 880003 }, vales.Select(v => v.CodValeQr).ToArray());
                Assert.All(vales, v => Assert.Equal(20, v.Valor));
                Assert.All(vales, v => Assert.Equal("VALE POR VALOR", v.Descripcion));
                Assert.All(vales, v => Assert.Equal("CLIENTE EVENTUAL", v.RazonSocial));
                // The last release number must be at least 41, because a row with 41 was just
                // seeded.
                Assert.InRange(int.Parse(servicios.ObtenerUltimoNumLiberado(Token, true).Data), 41, int.MaxValue);

                // Redeeming voucher 2, as the sale sends it: the central row is redeemed and leaves the current vouchers.
                var canje = new CanjeValesRequestDto
                {
                    ValesLiberados = new List<ValeLiberadoDto>
                    {
                        new ValeLiberadoDto { CodReferencia = "PRUEBA-WA", CodVale = 2, CodCliente = "0001", NumLiberado = 41, Canjeado = true, IdFactur = 77, NumCanje = 5, CodSucursal = "01", FechaCanjeado = DateTime.Now }
                    }
                };
                // The redemption carries IdFactur 77, which the next query expects on the central
                // row now marked as redeemed.
                Assert.Equal(0, servicios.CanjeaValeInsertUpdate(Token, canje, 2, true).Success);
                Assert.Equal(77, Convert.ToInt32(Escalar(cadena, "SELECT IdFactur FROM SOLTENIX.ValesLiberados WHERE CodReferencia = 'PRUEBA-WA' AND CodVale = 2 AND Canjeado = 1")));
                Assert.Equal(0, Convert.ToInt32(Escalar(cadena, "SELECT COUNT(*) FROM SOLTENIX.ValesLiberadosVigentes WHERE CodReferencia = 'PRUEBA-WA' AND CodVale = 2")));
                vales = SerializarJson.DesSerializar<List<ValeLiberadoProductoQrDto>>(servicios.ObtieneReimpreValeValorWebApi(Token, "0001", "41", true).Data);
                // Once voucher 2 leaves the current table, the reprint list holds only vouchers 1
                // and 3.
                Assert.Equal(new[] { 1, 3 }, vales.Select(v => v.CodVale).ToArray());

                // A second redemption is refused with the reason, and a wrong token gets nothing.
                var error = Assert.ThrowsAny<Exception>(() => servicios.CanjeaValeInsertUpdate(Token, canje, 2, true));
                // Redeeming the same voucher again throws, and the exception message carries the
                // server's reason text.
                Assert.Contains("ya fue canjeado", error.Message);
                // With a wrong token the reprint call returns null instead of throwing.
                Assert.Null(servicios.ObtieneReimpreValeValorWebApi("otro", "0001", "41", false));
            }
        }
    }
}
