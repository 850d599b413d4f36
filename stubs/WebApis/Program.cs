// A stand-in for the web services that Soltenix.App and UploadApp call, for this project's programs and tests: one
// ASP.NET Core process on 127.0.0.1 with exactly the routes the code calls. It does the services' work on what it is
// sent and keeps everything it receives (in memory and, with --recibidos, one JSON file per request).
//
//   SFE invoicing "Kraken" (Kraken.cs)           FacturarKrakenServices       SOLTENIX.Config WC_URLAPIKRAKEN, WEBAPI_FAC_CONT
//   vouchers web API (Vales.cs)                  ValesWebApiServices          appSetting UrlWebApi + Config WURL_WEBAP_VALE, WTOKEN_API_VALE
//   second vouchers API and its token (Vales.cs) ValesServices, TokenServices Config WURL_WEBAPI_SOLTENIX, WTOKEN_API_SOLTENIX
//   bank-QR bridge (PuenteBcp.cs)                PagosQRManager.BcpPuenteWebApi  Config WDOM_PUENTE_BCP, table EmpresaServiciosWebApi
//   external-voucher service (Farmacorp.cs)      FarmaclubApiClient           Config WC_URL_FRMCÒRP, WC_HEAD/KEY/KEYS/SIGN_FRMCÒRP
//   web portal of invoice states (Portal.cs)     UploadApp, FacturacionManager.EnvioPortalWebPost
//                                                                              appSetting UrlWebApi + Config WC_WEBAPIPORTAL, WC_LLAVEPORTAL
// Nothing in the code sends mail (no SmtpClient or MailMessage anywhere), so there is no SMTP listener.
//
// Start: dotnet stubs/WebApis/bin/Release/net10.0/WebApis.dll --urls http://127.0.0.1:5080 [options]
// Options (each "--name value"; the defaults are the values of the seed rows in database/20_datos.sql):
//   --sql CONNECTION-STRING   the SQL Server (stand-in) catalog of the vouchers tables, read and written by the vouchers
//                             APIs; also the company's product catalog that Kraken treats as homologated. Without it the
//                             vouchers APIs answer Success 1.
//   --recibidos FOLDER        also write every request received (and the answer) as FOLDER/NNNNN-service.json
//   --llave-portal KEY        portal key (Config WC_LLAVEPORTAL); the bearer must be MD5(KEY + yyyyMMdd), lower-case hex
//   --ruta-portal PATH        path of the portal's route (Config WC_WEBAPIPORTAL)
//   --portales 1,2,3          PortalIds the portal knows; a post for another one is refused (status false)
//   --token-vales TOKEN       bearer of the vouchers web API (Config WTOKEN_API_VALE)
//   --prefijo-vales vales     path of the vouchers web API under UrlWebApi (Config WURL_WEBAP_VALE)
//   --token-soltenix TOKEN    token of the second vouchers API (Config WTOKEN_API_SOLTENIX); tokens it issues at /api/Token work too
//   --kraken-usuario U --kraken-clave P   the one Kraken account
//   --nit-emisor NIT          the company's NIT, part of every CUF (Config WC_NIT)
//   --homologados 201001,201002   product codes homologated besides the active products of the --sql catalog
//   --url-consulta URL        base of the invoice-verification URL put in each invoice's QR
//   --bcp-usuario U --bcp-clave P          the bank-bridge account (EmpresaServiciosWebApi.UserName/Password)
//   --bcp-cuenta, --bcp-titular            the account a QR pays into and its holder
//   --farmacorp-cabecera H --farmacorp-llave K --farmacorp-firma-cabecera S --farmacorp-secreto X
//                             member-key header and value, signature header and HMAC-SHA256 secret of the voucher service
//
// Routes of the stand-in itself (for tests and people; not part of any real service):
//   GET  /stand-in/recibidos[?servicio=kraken|vales|soltenix|bcp|farmacorp|portal]   every request received, oldest first
//   POST /stand-in/qr/{id}/pagar       the payer pays QR {id} (body optional: {"Nombre","Documento"}); its status becomes "P"
//   POST /stand-in/kraken/productos    homologate products: [{"productCode","description"}]
//   POST /stand-in/kraken/eventos      register a significant event: {"cafc","description","initDate","endDate","cufdEvent"}
//   POST /stand-in/farmacorp/vales     issue external vouchers: [{"code","name","ci","phone","points","sku","productName","expirationDate"}]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

namespace WebApisStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.ClearProviders();
            builder.Logging.AddSimpleConsole();
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var op = new Opciones(builder.Configuration);
            var registro = new Registro(op.Recibidos);

            var app = builder.Build();
            app.Use(async (ctx, siguiente) => await registro.Registrar(ctx, siguiente));

            new Kraken(op).Mapear(app);
            new Vales(op).Mapear(app);
            var bcp = new PuenteBcp(op);
            bcp.Mapear(app);
            new Farmacorp(op).Mapear(app);
            new Portal(op).Mapear(app);

            app.MapGet("/stand-in/recibidos", (HttpContext ctx) =>
                J.Respuesta(registro.Lista(ctx.Request.Query["servicio"].ToString())));

            app.Lifetime.ApplicationStarted.Register(() =>
                Console.WriteLine("Web-API stand-in listening on " + string.Join(", ", app.Urls) +
                    (op.Sql == null ? " (no --sql: the vouchers APIs have no database)" : "")));
            app.Run();
        }
    }

    /// <summary>The options of the command line (see the top of this file).</summary>
    public sealed class Opciones
    {
        readonly IConfiguration _c;
        public Opciones(IConfiguration c) { _c = c; }
        string V(string nombre, string defecto) { var v = _c[nombre]; return string.IsNullOrEmpty(v) ? defecto : v; }

        public string Sql => V("sql", null);
        public string Recibidos => V("recibidos", null);
        public string LlavePortal => V("llave-portal", "SoltenixPortal2026");
        public string RutaPortal => V("ruta-portal", "portal/api/pedidos/estado").Trim('/');
        public HashSet<int> Portales => new HashSet<int>(V("portales", "1,2,3").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse));
        public string TokenVales => V("token-vales", "SoltenixTokenVales2026");
        public string PrefijoVales => V("prefijo-vales", "vales").Trim('/');
        public string TokenSoltenix => V("token-soltenix", "SoltenixTokenApi2026");
        public string KrakenUsuario => V("kraken-usuario", "soltenix");
        public string KrakenClave => V("kraken-clave", "Kraken.2026");
        public string NitEmisor => V("nit-emisor", "1020304050");
        public IEnumerable<string> Homologados => V("homologados", "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        public string UrlConsulta => V("url-consulta", "http://127.0.0.1:5080/consulta/QR");
        public string BcpUsuario => V("bcp-usuario", "soltenix");
        public string BcpClave => V("bcp-clave", "Bcp.2026");
        public string BcpCuenta => V("bcp-cuenta", "201-5012345-3-01");
        public string BcpTitular => V("bcp-titular", "SOLTENIX S.R.L.");
        public string FarmacorpCabecera => V("farmacorp-cabecera", "X-Member-Key");
        public string FarmacorpLlave => V("farmacorp-llave", "SoltenixFarmacorp2026");
        public string FarmacorpFirmaCabecera => V("farmacorp-firma-cabecera", "X-Signature");
        public string FarmacorpSecreto => V("farmacorp-secreto", "SoltenixFarmacorpFirma2026");
    }

    /// <summary>Marks a route with the service it belongs to, for the record of requests.</summary>
    public sealed class Servicio
    {
        public string Nombre { get; }
        public Servicio(string nombre) { Nombre = nombre; }
    }

    /// <summary>
    /// Keeps every request the services receive, with the answer given: in memory for GET /stand-in/recibidos, and as
    /// one JSON file per request in the --recibidos folder.
    /// </summary>
    public sealed class Registro
    {
        readonly string _carpeta;
        readonly List<Dictionary<string, object>> _lista = new List<Dictionary<string, object>>();
        int _numero;

        public Registro(string carpeta)
        {
            _carpeta = carpeta;
            if (_carpeta != null) Directory.CreateDirectory(_carpeta);
        }

        public async Task Registrar(HttpContext ctx, Func<Task> siguiente)
        {
            var servicio = ctx.GetEndpoint()?.Metadata.GetMetadata<Servicio>()?.Nombre;
            if (servicio == null) { await siguiente(); return; }

            ctx.Request.EnableBuffering();
            string cuerpo;
            using (var lector = new StreamReader(ctx.Request.Body, Encoding.UTF8, false, 4096, true))
                cuerpo = await lector.ReadToEndAsync();
            ctx.Request.Body.Position = 0;

            var original = ctx.Response.Body;
            using var copia = new MemoryStream();
            ctx.Response.Body = copia;
            try { await siguiente(); }
            finally
            {
                copia.Position = 0;
                await copia.CopyToAsync(original);
                ctx.Response.Body = original;
            }

            var cabeceras = ctx.Request.Headers
                .Where(h => !new[] { "Host", "Content-Length", "Connection", "Expect", "Accept-Encoding" }.Contains(h.Key, StringComparer.OrdinalIgnoreCase))
                .ToDictionary(h => h.Key, h => h.Value.ToString());
            var entrada = new Dictionary<string, object>
            {
                ["Servicio"] = servicio,
                ["Fecha"] = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fff"),
                ["Metodo"] = ctx.Request.Method,
                ["Ruta"] = ctx.Request.Path.ToString() + ctx.Request.QueryString,
                ["Cabeceras"] = cabeceras,
                ["Cuerpo"] = cuerpo,
                ["Estado"] = ctx.Response.StatusCode,
                ["Respuesta"] = Encoding.UTF8.GetString(copia.ToArray())
            };
            int n;
            lock (_lista)
            {
                n = ++_numero;
                entrada["Numero"] = n;
                _lista.Add(entrada);
            }
            if (_carpeta != null)
                File.WriteAllText(Path.Combine(_carpeta, $"{n:D5}-{servicio}.json"), J.Texto(entrada, true));
        }

        public List<Dictionary<string, object>> Lista(string servicio)
        {
            lock (_lista)
                return _lista.Where(e => string.IsNullOrEmpty(servicio) || (string)e["Servicio"] == servicio).ToList();
        }
    }

    /// <summary>JSON in and out. The callers use Newtonsoft.Json, which matches names without regard to case.</summary>
    public static class J
    {
        static readonly JsonSerializerOptions _Opciones = new JsonSerializerOptions
        {
            PropertyNamingPolicy = null,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };
        static readonly JsonSerializerOptions _OpcionesIndentadas = new JsonSerializerOptions(_Opciones) { WriteIndented = true };

        public static string Texto(object o, bool indentado = false) => JsonSerializer.Serialize(o, indentado ? _OpcionesIndentadas : _Opciones);

        public static IResult Respuesta(object o, int estado = 200) =>
            Results.Text(Texto(o), "application/json; charset=utf-8", Encoding.UTF8, estado);

        /// <summary>Reads the request body as JSON; null when it is empty or not JSON.</summary>
        public static async Task<JsonElement?> Leer(HttpRequest req)
        {
            using var lector = new StreamReader(req.Body, Encoding.UTF8);
            var texto = await lector.ReadToEndAsync();
            return Analizar(texto);
        }

        public static JsonElement? Analizar(string texto)
        {
            if (string.IsNullOrWhiteSpace(texto)) return null;
            try { return JsonDocument.Parse(texto).RootElement.Clone(); }
            catch (JsonException) { return null; }
        }

        public static JsonElement? P(JsonElement? e, string nombre)
        {
            if (e == null || e.Value.ValueKind != JsonValueKind.Object) return null;
            foreach (var p in e.Value.EnumerateObject())
                if (string.Equals(p.Name, nombre, StringComparison.OrdinalIgnoreCase))
                    return p.Value.ValueKind == JsonValueKind.Null ? null : p.Value;
            return null;
        }

        public static string S(JsonElement? e, string nombre)
        {
            var v = P(e, nombre);
            if (v == null) return null;
            return v.Value.ValueKind == JsonValueKind.String ? v.Value.GetString() : v.Value.GetRawText();
        }

        public static decimal? D(JsonElement? e, string nombre)
        {
            var v = P(e, nombre);
            if (v == null) return null;
            if (v.Value.ValueKind == JsonValueKind.Number) return v.Value.GetDecimal();
            return decimal.TryParse(v.Value.ToString(), NumberStyles.Number, CultureInfo.InvariantCulture, out var d) ? d : null;
        }

        public static int I(JsonElement? e, string nombre) => (int)(D(e, nombre) ?? 0);
        public static long L(JsonElement? e, string nombre) => (long)(D(e, nombre) ?? 0);

        public static bool B(JsonElement? e, string nombre)
        {
            var v = P(e, nombre);
            return v != null && (v.Value.ValueKind == JsonValueKind.True ||
                (v.Value.ValueKind == JsonValueKind.String && bool.TryParse(v.Value.GetString(), out var b) && b));
        }

        public static DateTime? F(JsonElement? e, string nombre)
        {
            var s = S(e, nombre);
            if (s == null) return null;
            // RoundtripKind keeps the clock time written: the till writes its local time with a literal "Z".
            return DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces | DateTimeStyles.RoundtripKind, out var f) ? f : null;
        }

        public static List<JsonElement> A(JsonElement? e, string nombre = null)
        {
            var v = nombre == null ? e : P(e, nombre);
            return v != null && v.Value.ValueKind == JsonValueKind.Array ? v.Value.EnumerateArray().ToList() : new List<JsonElement>();
        }
    }

    public static class Extensiones
    {
        /// <summary>A handler that returns its result (so MapX takes it as a route handler, not as a RequestDelegate).</summary>
        public static Delegate H(Func<HttpContext, Task<IResult>> f) => f;

        /// <summary>Tags the route with its service, so that the record of requests names it.</summary>
        public static TBuilder De<TBuilder>(this TBuilder b, string servicio) where TBuilder : IEndpointConventionBuilder
            => b.WithMetadata(new Servicio(servicio));
    }
}
