// Stand-in for the two vouchers web APIs, answered from the vouchers tables (ValesLiberados, ValesLiberadosVigentes,
// ValesProductos, ValesSeries, TipoVale, ValesLiberadosDescuentos) of the SQL Server (stand-in) catalog given by --sql,
// with the queries the program's own local voucher code runs (GestorVales) and, for the customers, the local procedure
// SOLTENIX.spClientesCuentasPorCobrarConsultas.
//
// 1. The vouchers web API (ValesWebApiServices through ClienteWebApi: appSetting UrlWebApi + Config WURL_WEBAP_VALE):
//      POST /vales/WebApi/Insert      RequestDto {Data, Opcion, Sp} → ResultadoDto {Success, Data, MensajeError}
//      POST /vales/WebApi/Consultas   RequestDto → ResultadoDto, Data = the rows as a JSON string
//      GET  /vales/WebApi/Consultas/6/false/{codValeQr}
//    with "Authorization: Bearer <WTOKEN_API_VALE>". Sp and Opcion name the operation:
//      Insert     ValesLiberados 1 issue vouchers (ValesLiberadosNuevoDto), 2 redeem (CanjeValesRequestDto.ValesLiberados),
//                 5 annul whole releases (ValesLiberados), 6 and 14 annul single vouchers (ValesIndividuales);
//                 TipoVale 1 and ValesSeries 1 save one row (insert, or update when the code exists)
//      Consultas  ValesLiberados 1 current vouchers by reference/voucher/type/customer/release, 2 the same in any state,
//                 3 current voucher by CodValeQr (and IdRegion when given), 6 any voucher by CodValeQr,
//                 4 last release number, 5 last value-voucher number of a reference, 7 the vouchers of a release
//                 (CodVale / CodTipoVale narrow it when given), 8 the vouchers listed (array of {CodReferencia, CodVale}),
//                 9 customers with vouchers to annul, 10 their releases, 11 the vouchers of a release,
//                 12 value-voucher releases of a customer, 13 the value vouchers of a release to reprint;
//                 ClientesCuentasPorCobrar n: the local procedure with @pOpciones = n, @pBusqueda = Codigo;
//                 ValesSeries (any option): the series Codigo; TipoVale (any option): the type Codigo, or all
//    Success 0 = done; 1 = refused (MensajeError says why; nothing was written); -1 = bad request; -2 = database failure.
// 2. The second vouchers API (ValesServices, TokenServices through ClienteWebApiSfe: Config WURL_WEBAPI_SOLTENIX):
//      POST /api/Token                → ResultadoDto, Data = a new token valid for 24 hours
//      POST /api/Vales/1              redeem, as Insert ValesLiberados 2
//      GET  /api/Vales/3/false/{ref|codVale|tipo|cliente|numLiberado}   as Consultas 1;  /5/false/… as Consultas 2
//      GET  /api/Vales/4/false/{codValeQr}                               as Consultas 3;  /6/false/… as Consultas 6
//    with "Authorization: <token>" (bare or "Bearer <token>"): WTOKEN_API_SOLTENIX or a token from /api/Token.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Data.SqlClient;

namespace WebApisStandIn
{
    /// <summary>
    /// Serves the two vouchers APIs over one SQL Server catalog: Mapear registers each route, and
    /// every route first checks the Authorization header, either against the configured vouchers
    /// bearer token or against the configured second-API token or an unexpired token held in the
    /// locked in-memory _tokens map that /api/Token fills. Each request is then turned into an (Sp,
    /// Opcion, Data, insert) call to Ejecutar, which parses Data, opens one connection and
    /// transaction, and hands them to the insert or query methods through Bd. A result commits as
    /// Success 0 with the rows serialized to JSON. A Rechazo becomes Success 1 and a SqlException
    /// becomes -2; in both cases the uncommitted transaction is rolled back when it is disposed.
    /// </summary>
    public sealed class Vales
    {
        readonly Opciones _op;
        readonly Dictionary<string, DateTime> _tokens = new Dictionary<string, DateTime>();

        /// <summary>An operation refused for a business reason: Success 1, and the transaction is rolled back.</summary>
        sealed class Rechazo : Exception { public Rechazo(string m) : base(m) { } }

        public Vales(Opciones op) { _op = op; }

        public void Mapear(WebApplication app)
        {
            string b = "/" + _op.PrefijoVales + "/WebApi";
            app.MapPost(b + "/Insert", Extensiones.H(c => WebApi(c, true))).De("vales");
            app.MapPost(b + "/Consultas", Extensiones.H(c => WebApi(c, false))).De("vales");
            app.MapGet(b + "/Consultas/{opcion:int}/{bandera}/{valor}", (HttpContext c, int opcion, string valor) =>
            {
                if (!BearerVales(c)) return NoAutorizado();
                var datos = opcion == 6 ? J.Texto(new { CodValeQr = long.TryParse(valor, out var q) ? q : -1 }) : null;
                return J.Respuesta(Ejecutar("ValesLiberados", opcion, datos, false));
            }).De("vales");

            app.MapPost("/api/Token", () =>
            {
                var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(24));
                lock (_tokens) _tokens[token] = DateTime.Now.AddHours(24);
                return J.Respuesta(Resultado(0, token, null));
            }).De("soltenix");
            app.MapPost("/api/Vales/{opcion:int}", async (HttpContext c, int opcion) =>
            {
                if (!TokenSoltenix(c)) return NoAutorizado();
                var cuerpo = await J.Leer(c.Request);
                if (opcion != 1) return J.Respuesta(Resultado(-1, null, $"La operación {opcion} no existe por POST"));
                return J.Respuesta(Ejecutar("ValesLiberados", 2, cuerpo?.GetRawText(), true));
            }).De("soltenix");
            app.MapGet("/api/Vales/{opcion:int}/{bandera}/{clave}", (HttpContext c, int opcion, string clave) =>
            {
                if (!TokenSoltenix(c)) return NoAutorizado();
                string datos;
                int opConsulta;
                if (opcion == 3 || opcion == 5)
                {
                    var p = clave.Split('|');
                    if (p.Length != 5 || !int.TryParse(p[1], out var vale) || !int.TryParse(p[4], out var lib))
                        return J.Respuesta(Resultado(-1, null, "La clave debe ser referencia|vale|tipo|cliente|liberado"));
                    datos = J.Texto(new { CodReferencia = p[0], CodVale = vale, CodTipoVale = p[2], CodCliente = p[3], NumLiberado = lib });
                    opConsulta = opcion == 3 ? 1 : 2;
                }
                else if (opcion == 4 || opcion == 6)
                {
                    datos = J.Texto(new { CodValeQr = long.TryParse(clave, out var q) ? q : -1 });
                    opConsulta = opcion == 4 ? 3 : 6;
                }
                else return J.Respuesta(Resultado(-1, null, $"La operación {opcion} no existe"));
                return J.Respuesta(Ejecutar("ValesLiberados", opConsulta, datos, false));
            }).De("soltenix");
        }

        #region Autorización
        bool BearerVales(HttpContext c) => c.Request.Headers.Authorization.ToString() == "Bearer " + _op.TokenVales;

        bool TokenSoltenix(HttpContext c)
        {
            var t = c.Request.Headers.Authorization.ToString();
            if (t.StartsWith("Bearer ", StringComparison.Ordinal)) t = t.Substring(7);
            t = t.Trim();
            if (t.Length > 0 && t == _op.TokenSoltenix) return true;
            lock (_tokens) return _tokens.TryGetValue(t, out var vence) && vence > DateTime.Now;
        }

        static IResult NoAutorizado() => J.Respuesta(Resultado(-1, null, "Token no válido"), 401);
        #endregion

        static Dictionary<string, object> Resultado(int exito, string datos, string mensaje) =>
            new Dictionary<string, object> { ["Success"] = exito, ["Data"] = datos, ["MensajeError"] = mensaje };

        async Task<IResult> WebApi(HttpContext c, bool insert)
        {
            if (!BearerVales(c)) return NoAutorizado();
            var req = await J.Leer(c.Request);
            if (req == null) return J.Respuesta(Resultado(-1, null, "El cuerpo no es un RequestDto"), 400);
            return J.Respuesta(Ejecutar(J.S(req, "Sp"), J.I(req, "Opcion"), J.S(req, "Data"), insert));
        }

        /// <summary>Runs operation (Sp, Opcion) in one transaction; a refusal or failure rolls it back.</summary>
        Dictionary<string, object> Ejecutar(string sp, int opcion, string datos, bool insert)
        {
            if (_op.Sql == null) return Resultado(1, null, "El servicio de vales no tiene base de datos (--sql)");
            var d = J.Analizar(datos ?? "{}");
            if (d == null) return Resultado(-1, null, "Data no es JSON");
            try
            {
                using var con = new SqlConnection(_op.Sql);
                con.Open();
                using var tx = con.BeginTransaction();
                var bd = new Bd(con, tx);
                object respuesta = (sp ?? "").ToUpperInvariant() switch
                {
                    "VALESLIBERADOS" => insert ? InsertVales(bd, opcion, d) : ConsultaVales(bd, opcion, d),
                    "TIPOVALE" => insert ? GuardaTipoVale(bd, opcion, d) : bd.Filas(
                        "SELECT CodTipoVale, Descripcion, Activo FROM SOLTENIX.TipoVale WHERE @c = '' OR CodTipoVale = @c ORDER BY CodTipoVale",
                        ("@c", J.S(d, "Codigo") ?? "")),
                    "VALESSERIES" => insert ? GuardaSerie(bd, opcion, d) : Serie(bd, J.S(d, "Codigo")),
                    "CLIENTESCUENTASPORCOBRAR" when !insert => bd.Filas(
                        "EXEC SOLTENIX.spClientesCuentasPorCobrarConsultas @pOpciones, @pBusqueda",
                        ("@pOpciones", opcion), ("@pBusqueda", J.S(d, "Codigo") ?? "")),
                    _ => throw new Rechazo($"El procedimiento {sp} no existe en {(insert ? "Insert" : "Consultas")}")
                };
                tx.Commit();
                return Resultado(0, respuesta == null ? null : J.Texto(respuesta), null);
            }
            catch (Rechazo r) { return Resultado(1, null, r.Message); }
            catch (SqlException e) { return Resultado(-2, null, e.Message); }
        }

        #region Insert
        object InsertVales(Bd bd, int opcion, JsonElement? d)
        {
            switch (opcion)
            {
                case 1:
                {
                    // As ValesLiberadoManager.InsertValesLiberados: every voucher enters ValesLiberados and the current
                    // vouchers, unredeemed; then the products of product vouchers and the discount that backed the release.
                    var vales = J.A(d, "ValeLiberadoDtos");
                    if (vales.Count == 0) throw new Rechazo("No hay vales por liberar");
                    byte region = (byte)J.I(d, "IdRegion");
                    foreach (var tabla in new[] { "ValesLiberados", "ValesLiberadosVigentes" })
                        foreach (var v in vales)
                        {
                            if (bd.Escalar($"SELECT COUNT(*) FROM SOLTENIX.{tabla} WHERE CodReferencia = @r AND CodVale = @v",
                                    ("@r", J.S(v, "CodReferencia")), ("@v", J.I(v, "CodVale"))) > 0)
                                throw new Rechazo($"El vale {J.I(v, "CodVale")} de la serie {J.S(v, "CodReferencia")} ya existe");
                            bd.Ejecutar($@"INSERT INTO SOLTENIX.{tabla} (CodReferencia, CodVale, CodTipoVale, CodCliente, NumLiberado, Valor,
                                    FechaInicio, FechaExpiracion, Autorizado, Anulado, Canjeado, NumCanje, CodUsuario, IdFactur, CodSucursal,
                                    Observacion, CodValeQr, IdRegion, FacturaRespaldo)
                                VALUES (@r, @v, @t, @c, @l, @valor, @fi, @fe, @au, @an, 0, 0, @u, 0, '', @o, @q, @reg, @fr)",
                                ("@r", J.S(v, "CodReferencia")), ("@v", J.I(v, "CodVale")), ("@t", J.S(v, "CodTipoVale")),
                                ("@c", J.S(v, "CodCliente")), ("@l", J.I(v, "NumLiberado")), ("@valor", J.I(v, "Valor")),
                                ("@fi", J.F(v, "FechaInicio") ?? DateTime.Today), ("@fe", J.F(v, "FechaExpiracion") ?? DateTime.Today),
                                ("@au", J.B(v, "Autorizado")), ("@an", J.B(v, "Anulado")), ("@u", J.S(v, "CodUsuario")),
                                ("@o", J.S(v, "Observacion")), ("@q", J.L(v, "CodValeQr")),
                                ("@reg", J.I(v, "IdRegion") > 0 ? (byte)J.I(v, "IdRegion") : region), ("@fr", J.I(v, "FacturaRespaldo")));
                        }
                    foreach (var p in J.A(d, "ValeProductoDtos"))
                        bd.Ejecutar("INSERT INTO SOLTENIX.ValesProductos (CodReferencia, CodVale, CodCliente, CodProducto, Cantidad) VALUES (@r, @v, @c, @p, @n)",
                            ("@r", J.S(p, "CodReferencia")), ("@v", J.I(p, "CodVale")), ("@c", J.S(p, "CodCliente")),
                            ("@p", J.S(p, "CodProducto")), ("@n", J.I(p, "Cantidad")));
                    var desc = J.P(d, "ValesLiberadosDescuentoDtos");
                    if (desc != null && (J.D(desc, "MontoDescuento") ?? 0) > 0)
                        bd.Ejecutar(@"INSERT INTO SOLTENIX.ValesLiberadosDescuentos (CodSucursal, CodReferencia, CodCliente, NroFacturaRespaldo,
                                FechaRegistro, MontoDescuento, MontoTotal) VALUES (@s, @r, @c, @f, @fr, @md, @mt)",
                            ("@s", J.S(desc, "CodSucursal")), ("@r", J.S(desc, "CodReferencia")), ("@c", J.S(desc, "CodCliente")),
                            ("@f", J.I(desc, "NroFacturaRespaldo")), ("@fr", J.F(desc, "FechaRegistro") ?? DateTime.Now),
                            ("@md", J.D(desc, "MontoDescuento") ?? 0), ("@mt", J.D(desc, "MontoTotal") ?? 0));
                    return null;
                }
                case 2:
                {
                    // Redeem: each voucher must exist, be unredeemed, not annulled and not expired; it is marked redeemed
                    // with the invoice and redemption number, and leaves the current vouchers.
                    var vales = J.A(d, "ValesLiberados");
                    if (vales.Count == 0) throw new Rechazo("No hay vales por canjear");
                    foreach (var v in vales)
                    {
                        string r = J.S(v, "CodReferencia");
                        int codVale = J.I(v, "CodVale");
                        var fila = bd.Filas("SELECT Canjeado, Anulado, FechaExpiracion FROM SOLTENIX.ValesLiberados WHERE CodReferencia = @r AND CodVale = @v",
                            ("@r", r), ("@v", codVale)).FirstOrDefault();
                        if (fila == null) throw new Rechazo($"El vale {codVale} de la serie {r} no existe");
                        if (Convert.ToBoolean(fila["Canjeado"])) throw new Rechazo($"El vale {codVale} de la serie {r} ya fue canjeado");
                        if (Convert.ToBoolean(fila["Anulado"])) throw new Rechazo($"El vale {codVale} de la serie {r} está anulado");
                        if (Convert.ToDateTime(fila["FechaExpiracion"]).Date < DateTime.Today) throw new Rechazo($"El vale {codVale} de la serie {r} está vencido");
                        bd.Ejecutar(@"UPDATE SOLTENIX.ValesLiberados SET Canjeado = 1, NumCanje = @n, IdFactur = @f, CodSucursal = @s,
                                CodUsuario = ISNULL(@u, CodUsuario) WHERE CodReferencia = @r AND CodVale = @v",
                            ("@n", J.I(v, "NumCanje")), ("@f", J.I(v, "IdFactur")), ("@s", J.S(v, "CodSucursal") ?? ""),
                            ("@u", J.S(v, "CodUsuario")), ("@r", r), ("@v", codVale));
                        bd.Ejecutar("DELETE FROM SOLTENIX.ValesLiberadosVigentes WHERE CodReferencia = @r AND CodVale = @v", ("@r", r), ("@v", codVale));
                    }
                    return null;
                }
                case 5:
                {
                    // Annul whole releases, as ValesLiberadoManager.AnulaLoteVale: refused when a voucher of it is redeemed.
                    var lotes = J.A(d, "ValesLiberados");
                    if (lotes.Count == 0) throw new Rechazo("No hay liberaciones por anular");
                    foreach (var l in lotes)
                        if (Anula(bd, l, 0) == 0)
                            throw new Rechazo("La liberación tiene vales canjeados o no tiene vales por anular.");
                    return null;
                }
                case 6:
                case 14:
                {
                    // Annul single vouchers, all or none, by their QR code (and number).
                    var vales = J.A(d, "ValesIndividuales");
                    if (vales.Count == 0) throw new Rechazo("No hay vales por anular");
                    foreach (var v in vales)
                    {
                        var filtro = "CodValeQr = @q AND (@v = 0 OR CodVale = @v)";
                        int n = bd.Ejecutar($"UPDATE SOLTENIX.ValesLiberados SET Anulado = 1 WHERE {filtro} AND Anulado = 0 AND Canjeado = 0",
                            ("@q", J.L(v, "CodValeQr")), ("@v", J.I(v, "CodVale")));
                        if (n == 0) throw new Rechazo("El vale " + J.I(v, "CodVale") + " ya fue canjeado o anulado.");
                        bd.Ejecutar($"DELETE FROM SOLTENIX.ValesLiberadosVigentes WHERE {filtro}", ("@q", J.L(v, "CodValeQr")), ("@v", J.I(v, "CodVale")));
                    }
                    return null;
                }
                default:
                    throw new Rechazo($"ValesLiberados no tiene la opción {opcion} en Insert");
            }
        }

        /// <summary>As GestorVales.AnulaValesLiberados: voucher codVale of the release (0 = all of it, when none is redeemed).</summary>
        static int Anula(Bd bd, JsonElement l, int codVale)
        {
            var p = ParametrosLiberacion(l, codVale);
            int n = bd.Ejecutar($@"UPDATE SOLTENIX.ValesLiberados SET Anulado = 1
                    WHERE {FiltroLiberacion} AND (CodVale = @pCodVale OR @pCodVale = 0) AND Anulado = 0 AND Canjeado = 0
                    AND (@pCodVale <> 0 OR NOT EXISTS (SELECT 1 FROM SOLTENIX.ValesLiberados WHERE {FiltroLiberacion} AND Canjeado = 1))", p);
            if (n > 0)
                bd.Ejecutar($"DELETE FROM SOLTENIX.ValesLiberadosVigentes WHERE {FiltroLiberacion} AND (CodVale = @pCodVale OR @pCodVale = 0)", p);
            return n;
        }

        const string FiltroLiberacion = @" CodCliente = @pCodCliente AND CodReferencia = @pCodReferencia AND NumLiberado = @pNumLiberado
                AND CONVERT(CHAR(8), FechaInicio, 112) = CONVERT(CHAR(8), @pFechaInicio, 112)
                AND ISNULL(FacturaRespaldo, 0) = @pFacturaRespaldo ";

        static (string, object)[] ParametrosLiberacion(JsonElement? l, int codVale) => new (string, object)[]
        {
            ("@pCodCliente", J.S(l, "CodCliente") ?? ""), ("@pCodReferencia", J.S(l, "CodReferencia") ?? ""),
            ("@pNumLiberado", J.I(l, "NumLiberado")), ("@pFechaInicio", J.F(l, "FechaInicio") ?? DateTime.MinValue.AddYears(1900)),
            ("@pFacturaRespaldo", J.I(l, "FacturaRespaldo")), ("@pCodVale", codVale)
        };

        static object GuardaTipoVale(Bd bd, int opcion, JsonElement? d)
        {
            if (opcion != 1) throw new Rechazo($"TipoVale no tiene la opción {opcion} en Insert");
            string c = J.S(d, "CodTipoVale");
            if (string.IsNullOrWhiteSpace(c)) throw new Rechazo("Falta CodTipoVale");
            var p = new (string, object)[] { ("@c", c), ("@d", J.S(d, "Descripcion")), ("@a", J.B(d, "Activo")) };
            if (bd.Ejecutar("UPDATE SOLTENIX.TipoVale SET Descripcion = @d, Activo = @a WHERE CodTipoVale = @c", p) == 0)
                bd.Ejecutar("INSERT INTO SOLTENIX.TipoVale (CodTipoVale, Descripcion, Activo) VALUES (@c, @d, @a)", p);
            return null;
        }

        static object GuardaSerie(Bd bd, int opcion, JsonElement? d)
        {
            if (opcion != 1) throw new Rechazo($"ValesSeries no tiene la opción {opcion} en Insert");
            string c = J.S(d, "CodReferencia");
            if (string.IsNullOrWhiteSpace(c)) throw new Rechazo("Falta CodReferencia");
            var p = new (string, object)[] { ("@c", c.Trim()), ("@f", J.F(d, "Fecha") ?? DateTime.Now), ("@a", J.B(d, "Activo")) };
            if (bd.Ejecutar("UPDATE SOLTENIX.ValesSeries SET Activo = @a WHERE CodReferencia = @c", p) == 0)
                bd.Ejecutar("INSERT INTO SOLTENIX.ValesSeries (CodReferencia, Fecha, Activo) VALUES (@c, @f, @a)", p);
            return null;
        }

        static object Serie(Bd bd, string codigo)
        {
            var fila = bd.Filas("SELECT CodReferencia, Fecha, Activo FROM SOLTENIX.ValesSeries WHERE CodReferencia = @c", ("@c", codigo ?? "")).FirstOrDefault();
            return fila ?? throw new Rechazo($"La serie {codigo} no existe");
        }
        #endregion

        #region Consultas
        const string ColumnasVale = @"V.CodReferencia, V.CodVale, V.CodTipoVale, V.CodCliente, V.NumLiberado, V.Valor, V.FechaInicio,
                V.FechaExpiracion, V.Autorizado, V.Anulado, V.Canjeado, ISNULL(V.NumCanje, 0) AS NumCanje, V.CodUsuario,
                ISNULL(V.IdFactur, 0) AS IdFactur, V.CodSucursal, V.Observacion, V.CodValeQr, ISNULL(V.FacturaRespaldo, 0) AS FacturaRespaldo, V.IdRegion";

        /// <summary>One row per voucher and product (ObtenerCodigoValeQrDto): what a till needs to redeem it.</summary>
        const string ConsultaCodigoQr = @"SELECT V.CodReferencia, V.CodVale, V.CodTipoVale, V.CodCliente, V.NumLiberado, V.FechaInicio,
                V.FechaExpiracion, V.Valor, CAST(V.Valor AS nvarchar(20)) AS ValorVale, V.CodValeQr, ISNULL(P.Cantidad, 0) AS Cantidad,
                P.CodProducto AS Codigo, S.Articulo AS Nombre, V.CodSucursal, V.Canjeado, V.Anulado, ISNULL(V.FacturaRespaldo, 0) AS FacturaRespaldo
            FROM SOLTENIX.{0} V
            LEFT JOIN SOLTENIX.ValesProductos P ON P.CodReferencia = V.CodReferencia AND P.CodVale = V.CodVale
            LEFT JOIN SOLTENIX.StockProducto S ON S.CodProducto = P.CodProducto
            WHERE {1}
            ORDER BY V.CodReferencia, V.CodVale, P.CodProducto";

        const string FiltroClave = "V.CodReferencia = @r AND V.CodVale = @v AND V.CodTipoVale = @t AND V.CodCliente = @c AND V.NumLiberado = @l";
        const string FiltroVigente = " AND V.Canjeado = 0 AND V.Anulado = 0 AND CONVERT(CHAR(8), V.FechaExpiracion, 112) >= CONVERT(CHAR(8), GETDATE(), 112)";

        static (string, object)[] Clave(JsonElement? d) => new (string, object)[]
        {
            ("@r", J.S(d, "CodReferencia") ?? ""), ("@v", J.I(d, "CodVale")), ("@t", J.S(d, "CodTipoVale") ?? ""),
            ("@c", J.S(d, "CodCliente") ?? ""), ("@l", J.I(d, "NumLiberado"))
        };

        object ConsultaVales(Bd bd, int opcion, JsonElement? d)
        {
            switch (opcion)
            {
                case 1:
                    return bd.Filas(string.Format(ConsultaCodigoQr, "ValesLiberadosVigentes", FiltroClave + FiltroVigente), Clave(d));
                case 2:
                    return bd.Filas(string.Format(ConsultaCodigoQr, "ValesLiberados", FiltroClave), Clave(d));
                case 3:
                    return bd.Filas(string.Format(ConsultaCodigoQr, "ValesLiberadosVigentes", "V.CodValeQr = @q AND (@reg = 0 OR V.IdRegion = @reg)" + FiltroVigente),
                        ("@q", J.L(d, "CodValeQr")), ("@reg", J.I(d, "IdRegion")));
                case 6:
                    return bd.Filas(string.Format(ConsultaCodigoQr, "ValesLiberados", "V.CodValeQr = @q"), ("@q", J.L(d, "CodValeQr")));
                case 4:
                    // As GestorVales.ObtieneNumLiberado: the highest release number of the three voucher tables.
                    return new[] { "ValesLiberados", "ValesLiberadosVigentes", "ValesLiberadosLotes" }
                        .Max(t => bd.Escalar($"SELECT ISNULL(MAX(NumLiberado), 0) FROM SOLTENIX.{t}"));
                case 5:
                    // As GestorVales.ObtieneUltimoLiberadoValor: the highest value-voucher number of the reference.
                    return new[] { "ValesLiberados", "ValesLiberadosVigentes", "ValesLiberadosLotes" }
                        .Max(t => bd.Escalar($"SELECT ISNULL(MAX(CodVale), 0) FROM SOLTENIX.{t} WHERE Valor > 0 AND CodReferencia = @r",
                            ("@r", J.S(d, "CodReferencia") ?? "")));
                case 7:
                    return bd.Filas($@"SELECT {ColumnasVale} FROM SOLTENIX.ValesLiberados V
                            WHERE V.CodReferencia = @r AND V.CodCliente = @c AND V.NumLiberado = @l AND (@v = 0 OR V.CodVale = @v)
                            AND (@t = '' OR V.CodTipoVale = @t) ORDER BY V.CodVale", Clave(d));
                case 8:
                {
                    var filas = new List<Dictionary<string, object>>();
                    foreach (var v in J.A(d))
                        filas.AddRange(bd.Filas($"SELECT {ColumnasVale} FROM SOLTENIX.ValesLiberados V WHERE V.CodReferencia = @r AND V.CodVale = @v",
                            ("@r", J.S(v, "CodReferencia") ?? ""), ("@v", J.I(v, "CodVale"))));
                    return filas;
                }
                case 9:
                    // As GestorVales.ObtenerCliente.
                    return bd.Filas(@"SELECT DISTINCT V.CodCliente AS Codigo, LTRIM(RTRIM(ISNULL(C.Nombres, '') + ' ' + ISNULL(C.Paterno, ''))) AS Nombre
                            FROM SOLTENIX.ValesLiberados V
                            INNER JOIN SOLTENIX.ClientesCuentasPorCobrar C ON V.CodCliente = C.CodCliente
                            WHERE V.Anulado = 0 AND V.Canjeado = 0
                            ORDER BY Nombre");
                case 10:
                    // As GestorVales.ObtenerValesSeries.
                    return bd.Filas(@"SELECT DISTINCT CodReferencia, NumLiberado, FechaInicio, ISNULL(FacturaRespaldo, 0) AS FacturaRespaldo
                            FROM SOLTENIX.ValesLiberados
                            WHERE CodCliente = @c AND Anulado = 0 AND Canjeado = 0
                            ORDER BY NumLiberado DESC", ("@c", J.S(d, "CodCliente") ?? ""));
                case 11:
                    // As GestorVales.ObtenerdatosValesLiberados.
                    return bd.Filas($@"SELECT CodVale, FechaInicio, FechaExpiracion, CodValeQr, Canjeado, Anulado
                            FROM SOLTENIX.ValesLiberados WHERE {FiltroLiberacion} AND Anulado = 0 ORDER BY CodVale", ParametrosLiberacion(d, 0));
                case 12:
                {
                    // As GestorVales.ObtenerFechaInicioValeValor: one row per release and amount, with the range of its
                    // unredeemed vouchers in Dato.
                    var filas = bd.Filas(@"SELECT DISTINCT V.NumLiberado, V.CodReferencia, V.CodTipoVale, T.Descripcion, V.FechaInicio,
                                V.FechaExpiracion, V.CodCliente, V.Observacion, ISNULL(V.Valor, 0) AS Valor, ISNULL(V.FacturaRespaldo, 0) AS FacturaRespaldo
                            FROM SOLTENIX.ValesLiberadosVigentes V
                            JOIN SOLTENIX.TipoVale T ON V.CodTipoVale = T.CodTipoVale
                            WHERE V.Canjeado = 0 AND V.Valor > 0 AND V.CodCliente = @c
                            AND CONVERT(CHAR(8), V.FechaExpiracion, 112) >= CONVERT(CHAR(8), GETDATE(), 112)
                            ORDER BY V.FechaInicio DESC", ("@c", J.S(d, "CodCliente") ?? ""));
                    foreach (var f in filas)
                    {
                        var rango = bd.Filas(@"SELECT MIN(CodVale) AS Desde, MAX(CodVale) AS Hasta FROM SOLTENIX.ValesLiberadosVigentes
                                WHERE Canjeado = 0 AND Valor > 0 AND CodCliente = @c AND CodReferencia = @r AND NumLiberado = @l",
                            ("@c", f["CodCliente"]), ("@r", f["CodReferencia"]), ("@l", f["NumLiberado"])).First();
                        f["Dato"] = Convert.ToDateTime(f["FechaInicio"]).ToString("dd/MM/yyyy") + " Rango: " + rango["Desde"] + " - " + rango["Hasta"];
                    }
                    return filas;
                }
                case 13:
                    // As GestorVales.ObtieneReimpreValeValor, with the customer's and branch's names for the printout.
                    return bd.Filas(@"SELECT V.NumLiberado, V.CodReferencia, V.CodCliente, V.CodTipoVale, V.CodVale, T.Descripcion, V.FechaInicio,
                                V.FechaExpiracion, ISNULL(V.Valor, 0) AS Valor, ISNULL(V.FacturaRespaldo, 0) AS FacturaRespaldo,
                                ISNULL(V.CodValeQr, 0) AS CodValeQr, V.Observacion, C.RazonSocial,
                                LTRIM(RTRIM(ISNULL(C.Nombres, '') + ' ' + ISNULL(C.Paterno, '') + ' ' + ISNULL(C.Materno, ''))) AS Nombres,
                                'NO' AS Canje, V.CodSucursal AS SucCanje, S.NombreSucursal AS Sucursal, T.Descripcion AS TipoCanje
                            FROM SOLTENIX.ValesLiberadosVigentes V
                            JOIN SOLTENIX.TipoVale T ON V.CodTipoVale = T.CodTipoVale
                            LEFT JOIN SOLTENIX.ClientesCuentasPorCobrar C ON C.CodCliente = V.CodCliente
                            LEFT JOIN SOLTENIX.Sucursales S ON S.CodSucursal = V.CodSucursal
                            WHERE V.Canjeado = 0 AND V.NumLiberado = @l AND V.CodCliente = @c AND V.Valor > 0
                            AND CONVERT(CHAR(8), V.FechaExpiracion, 112) >= CONVERT(CHAR(8), GETDATE(), 112)
                            ORDER BY V.CodVale", ("@l", J.I(d, "NumLiberado")), ("@c", J.S(d, "CodCliente") ?? ""));
                default:
                    throw new Rechazo($"ValesLiberados no tiene la opción {opcion} en Consultas");
            }
        }
        #endregion

        /// <summary>Commands on one connection and transaction; rows come back as name → value, without the NULLs.</summary>
        sealed class Bd
        {
            readonly SqlConnection _con;
            readonly SqlTransaction _tx;
            public Bd(SqlConnection con, SqlTransaction tx) { _con = con; _tx = tx; }

            SqlCommand Comando(string sql, (string, object)[] p)
            {
                var cmd = new SqlCommand(sql, _con, _tx);
                foreach (var (n, v) in p)
                    cmd.Parameters.Add(v switch
                    {
                        string s => new SqlParameter(n, SqlDbType.NVarChar, Math.Max(1, s.Length)) { Value = s },
                        null => new SqlParameter(n, SqlDbType.NVarChar, 1) { Value = DBNull.Value },
                        DateTime f => new SqlParameter(n, SqlDbType.DateTime) { Value = f },
                        _ => new SqlParameter(n, v)
                    });
                return cmd;
            }

            public int Ejecutar(string sql, params (string, object)[] p)
            {
                using var cmd = Comando(sql, p);
                return cmd.ExecuteNonQuery();
            }

            public long Escalar(string sql, params (string, object)[] p)
            {
                using var cmd = Comando(sql, p);
                var v = cmd.ExecuteScalar();
                return v == null || v is DBNull ? 0 : Convert.ToInt64(v);
            }

            public List<Dictionary<string, object>> Filas(string sql, params (string, object)[] p)
            {
                using var cmd = Comando(sql, p);
                using var r = cmd.ExecuteReader();
                var filas = new List<Dictionary<string, object>>();
                while (r.Read())
                {
                    var f = new Dictionary<string, object>();
                    for (int i = 0; i < r.FieldCount; i++)
                        if (!r.IsDBNull(i))
                            f[r.GetName(i)] = r.GetValue(i) is string s ? s.TrimEnd() : r.GetValue(i);
                    filas.Add(f);
                }
                return filas;
            }
        }
    }
}
