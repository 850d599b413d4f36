// Stand-in for the SFE electronic-invoicing service "Kraken" (FacturarKrakenServices, through ClienteWebApiSfe). The base
// URL is the Config row WC_URLAPIKRAKEN (contingency invoices: WEBAPI_FAC_CONT), so with both set to http://127.0.0.1:5080:
//   POST /gateway/api/authenticate                                {username,password,rememberMe} → {"id_token": JWT}; 401 otherwise
//   POST /msinvoice/api/integrations/create-invoice/buy-and-sell  invoice → FacturaKrakenResponseDto (CUF, number, CUFD, QR, legend)
//   POST /api/integrations/create-invoice/buy-and-sell            contingency invoice (CAFC, own number, emission date, CUFD, event)
//   POST /msinvoice/api/integrations/invoice-status               {externalId} → the invoice with "invoiceState" VALID/CANCELLED
//   POST /msinvoice/api/integrations/cancel                       {externalId,invoiceType,siatReason} → state CANCELLED
//   GET  /msinvoice/api/integrations/nit-check/{nit}              → true / false
//   POST /msinvoice/api/integrations/product-check                ["code",…] → [{id|null,productCode,description,message}]
//   GET  /api/integrations/significant-events?cafc.equals=X       → {"content":[events of that CAFC],"first":true}
// Every route but authenticate needs "Authorization: Bearer <id_token>" (a token this process issued, not expired).
// Refusals are HTTP 4xx with a problem body ("type", "title", "status", "detail", "errorKey", "message") as the service gives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Data.SqlClient;

namespace WebApisStandIn
{
    public sealed class Kraken
    {
        readonly Opciones _op;
        readonly byte[] _secreto = RandomNumberGenerator.GetBytes(32);
        readonly object _candado = new object();
        readonly Dictionary<string, Factura> _facturas = new Dictionary<string, Factura>(StringComparer.Ordinal);
        readonly Dictionary<string, int> _ultimoNumero = new Dictionary<string, int>();
        readonly Dictionary<string, string> _homologados = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        readonly List<Dictionary<string, object>> _eventos = new List<Dictionary<string, object>>();
        long _ultimoId;

        static readonly string[] _Leyendas =
        {
            "Ley N° 453: El proveedor deberá entregar el producto en las modalidades y términos ofertados o convenidos.",
            "Ley N° 453: Tienes derecho a recibir información sobre las características y contenidos de los productos que consumes.",
            "Ley N° 453: Está prohibido importar, distribuir o comercializar productos prohibidos o retirados en el país de origen.",
            "Ley N° 453: El proveedor de productos debe habilitar medios e instrumentos para efectuar consultas y reclamaciones."
        };

        sealed class Factura
        {
            public long Id;
            public string ExternalId, Cuf, Cufd, EmissionDate, EmissionType, QrcodeString, Legend, Estado, Cafc;
            public int InvoiceNumber, BranchNumber, SalePoint;
            public decimal Total;
            public string Request, MotivoAnulacion, FechaAnulacion;
        }

        public Kraken(Opciones op)
        {
            _op = op;
            foreach (var c in op.Homologados) _homologados[c] = c;
        }

        public void Mapear(WebApplication app)
        {
            app.MapPost("/gateway/api/authenticate", Extensiones.H(Autenticar)).De("kraken");
            app.MapPost("/msinvoice/api/integrations/create-invoice/buy-and-sell", Extensiones.H(c => CrearFactura(c, false))).De("kraken");
            app.MapPost("/api/integrations/create-invoice/buy-and-sell", Extensiones.H(c => CrearFactura(c, true))).De("kraken");
            app.MapPost("/msinvoice/api/integrations/invoice-status", Extensiones.H(EstadoFactura)).De("kraken");
            app.MapPost("/msinvoice/api/integrations/cancel", Extensiones.H(Anular)).De("kraken");
            app.MapGet("/msinvoice/api/integrations/nit-check/{nit}", (HttpContext c, string nit) => VerificarNit(c, nit)).De("kraken");
            app.MapPost("/msinvoice/api/integrations/product-check", Extensiones.H(ProductosHomologados)).De("kraken");
            app.MapGet("/api/integrations/significant-events", EventosSignificativos).De("kraken");

            app.MapPost("/stand-in/kraken/productos", Extensiones.H(async c =>
            {
                var cuerpo = await J.Leer(c.Request);
                lock (_candado)
                    foreach (var p in J.A(cuerpo))
                        _homologados[J.S(p, "productCode")] = J.S(p, "description") ?? J.S(p, "productCode");
                return J.Respuesta(new { homologados = _homologados.Count });
            }));
            app.MapPost("/stand-in/kraken/eventos", Extensiones.H(async c =>
            {
                var e = await J.Leer(c.Request);
                lock (_candado)
                    return J.Respuesta(RegistrarEvento(J.S(e, "cafc"), J.I(e, "id"), J.S(e, "description"),
                        J.S(e, "initDate"), J.S(e, "endDate"), J.S(e, "cufdEvent")));
            }));
        }

        #region Tokens
        static string B64(byte[] b) => Convert.ToBase64String(b).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        static byte[] DeB64(string s)
        {
            s = s.Replace('-', '+').Replace('_', '/');
            return Convert.FromBase64String(s + new string('=', (4 - s.Length % 4) % 4));
        }

        string Firmar(string datos) => B64(HMACSHA256.HashData(_secreto, Encoding.ASCII.GetBytes(datos)));

        async System.Threading.Tasks.Task<IResult> Autenticar(HttpContext ctx)
        {
            var login = await J.Leer(ctx.Request);
            string usuario = J.S(login, "username"), clave = J.S(login, "password");
            if (usuario != _op.KrakenUsuario || clave != _op.KrakenClave)
                return Problema(401, "Unauthorized", "Usuario o contraseña incorrectos", "error.http.401");
            var vence = DateTimeOffset.UtcNow.AddDays(J.B(login, "rememberMe") ? 30 : 1).ToUnixTimeSeconds();
            var cabecera = B64(Encoding.UTF8.GetBytes("{\"alg\":\"HS512\"}"));
            var carga = B64(Encoding.UTF8.GetBytes(J.Texto(new Dictionary<string, object> { ["sub"] = usuario, ["auth"] = "ROLE_USER", ["exp"] = vence })));
            return J.Respuesta(new Dictionary<string, object> { ["id_token"] = cabecera + "." + carga + "." + Firmar(cabecera + "." + carga) });
        }

        /// <summary>The token of "Authorization: Bearer …" is one this process signed and it has not expired.</summary>
        bool Autorizado(HttpContext ctx)
        {
            var valor = ctx.Request.Headers.Authorization.ToString();
            if (!valor.StartsWith("Bearer ", StringComparison.Ordinal)) return false;
            var partes = valor.Substring(7).Trim().Split('.');
            if (partes.Length != 3 || Firmar(partes[0] + "." + partes[1]) != partes[2]) return false;
            try
            {
                var carga = J.Analizar(Encoding.UTF8.GetString(DeB64(partes[1])));
                return J.L(carga, "exp") > DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            }
            catch (FormatException) { return false; }
        }

        static IResult Problema(int estado, string titulo, string detalle, string clave) =>
            J.Respuesta(new Dictionary<string, object>
            {
                ["type"] = "about:blank",
                ["title"] = titulo,
                ["status"] = estado,
                ["detail"] = detalle,
                ["errorKey"] = clave,
                ["message"] = clave
            }, estado);

        static IResult NoAutorizado() => Problema(401, "Unauthorized", "Token ausente, inválido o vencido", "error.http.401");
        #endregion

        #region Facturas
        async System.Threading.Tasks.Task<IResult> CrearFactura(HttpContext ctx, bool contingencia)
        {
            if (!Autorizado(ctx)) return NoAutorizado();
            var texto = await new System.IO.StreamReader(ctx.Request.Body, Encoding.UTF8).ReadToEndAsync();
            var f = J.Analizar(texto);
            if (f == null) return Problema(400, "Bad Request", "El cuerpo no es una factura JSON", "error.validation");

            // The invoice is checked the way the tax rules ask: buyer, currency, lines and their amounts.
            var detalles = J.A(f, "details");
            if (detalles.Count == 0) return Problema(400, "Detalle vacío", "La factura no tiene líneas de detalle", "factura.detalle.vacio");
            int tipoDocumento = J.I(f, "documentTypeCode");
            if (tipoDocumento < 1 || tipoDocumento > 5) return Problema(400, "Documento inválido", "documentTypeCode debe estar entre 1 y 5", "factura.documento.tipo");
            if (string.IsNullOrWhiteSpace(J.S(f, "documentNumber"))) return Problema(400, "Documento inválido", "Falta documentNumber", "factura.documento.numero");
            if (string.IsNullOrWhiteSpace(J.S(f, "name"))) return Problema(400, "Cliente inválido", "Falta name (razón social)", "factura.cliente.nombre");
            int moneda = J.I(f, "currencyIso");
            decimal cambio = J.D(f, "exchangeRate") ?? 0;
            if (moneda < 1 || cambio <= 0) return Problema(400, "Moneda inválida", "currencyIso y exchangeRate son obligatorios", "factura.moneda");
            if (J.I(f, "paymentMethodType") <= 0) return Problema(400, "Método de pago inválido", "Falta paymentMethodType", "factura.metodo.pago");

            decimal total = 0;
            var secuencias = new HashSet<int>();
            lock (_candado) CargarCatalogo();
            foreach (var d in detalles)
            {
                string producto = J.S(d, "productCode");
                decimal cantidad = J.D(d, "quantity") ?? 0, precio = J.D(d, "unitPrice") ?? 0,
                        descuento = J.D(d, "discountAmount") ?? 0, subtotal = J.D(d, "subtotal") ?? 0;
                if (!secuencias.Add(J.I(d, "sequence")))
                    return Problema(400, "Detalle inválido", "Secuencia repetida " + J.I(d, "sequence"), "factura.detalle.secuencia");
                if (cantidad <= 0 || precio < 0)
                    return Problema(400, "Detalle inválido", $"Cantidad o precio no válidos en el producto {producto}", "factura.detalle.cantidad");
                if (Math.Abs(Math.Round(cantidad * precio - descuento, 2) - subtotal) > 0.01m)
                    return Problema(400, "Cálculos inválidos", $"El subtotal del producto {producto} debe ser {Math.Round(cantidad * precio - descuento, 2)} y no {subtotal}", "factura.calculos.subtotal");
                lock (_candado)
                    if (producto == null || !_homologados.ContainsKey(producto))
                        return Problema(400, "Producto no homologado", $"El producto {producto} no está homologado", "factura.producto.no.homologado");
                total += subtotal;
            }
            total -= (J.D(f, "additionalDiscount") ?? 0) + (J.D(f, "giftCard") ?? 0);
            if (total < 0) return Problema(400, "Cálculos inválidos", "El descuento adicional supera el total", "factura.calculos.total");

            string id = J.S(f, "id");
            int sucursal = J.I(f, "branchNumber"), puntoVenta = J.I(f, "salePointCode");
            string cafc = J.S(f, "cafc");
            DateTime emision = DateTime.Now;
            string cufd;
            if (contingencia)
            {
                if (string.IsNullOrWhiteSpace(cafc) || J.I(f, "invoiceNumber") <= 0 || J.F(f, "emissionDate") == null ||
                    string.IsNullOrWhiteSpace(J.S(f, "cufdCode")) || J.I(f, "significativeEventId") <= 0)
                    return Problema(400, "Contingencia inválida", "Una factura de contingencia lleva cafc, invoiceNumber, emissionDate, cufdCode y significativeEventId", "factura.contingencia");
                emision = J.F(f, "emissionDate").Value;
                cufd = J.S(f, "cufdCode");
            }
            else cufd = Cufd(sucursal, puntoVenta, emision);

            lock (_candado)
            {
                // The integration id makes the call idempotent: the same id gives back the invoice already issued.
                if (!string.IsNullOrEmpty(id) && _facturas.TryGetValue(id, out var previa))
                    return J.Respuesta(Respuesta(previa, false));

                string serie = sucursal + "-" + puntoVenta + "-" + (contingencia ? cafc : "");
                int numero = J.I(f, "invoiceNumber");
                _ultimoNumero.TryGetValue(serie, out var ultimo);
                if (numero <= 0) numero = ultimo + 1;
                else if (_facturas.Values.Any(x => x.BranchNumber == sucursal && x.SalePoint == puntoVenta && x.Cafc == (contingencia ? cafc : null) && x.InvoiceNumber == numero))
                    return Problema(400, "Factura duplicada", $"La factura {numero} ya fue emitida en la sucursal {sucursal}", "factura.numero.duplicado");
                _ultimoNumero[serie] = Math.Max(ultimo, numero);

                if (contingencia)
                    RegistrarEvento(cafc, J.I(f, "significativeEventId"), "Contingencia", null, null, cufd);

                var nueva = new Factura
                {
                    Id = ++_ultimoId,
                    ExternalId = string.IsNullOrEmpty(id) ? Guid.NewGuid().ToString() : id,
                    InvoiceNumber = numero,
                    BranchNumber = sucursal,
                    SalePoint = puntoVenta,
                    Cafc = contingencia ? cafc : null,
                    EmissionDate = emision.ToString("yyyy-MM-ddTHH:mm:ss.fff"),
                    EmissionType = contingencia ? "OFFLINE" : "ONLINE",
                    Cufd = cufd,
                    Total = total,
                    Estado = "VALID",
                    Request = texto
                };
                nueva.Cuf = Cuf(sucursal, puntoVenta, emision, contingencia ? 2 : 1, numero, cufd);
                nueva.QrcodeString = $"{_op.UrlConsulta}?nit={_op.NitEmisor}&cuf={nueva.Cuf}&numero={numero}&t=1";
                // Real legends come from the tax office's list. Here one of four fixed texts is
                // picked by the CUF's value modulo 4, so a given CUF always gets the same legend.
                nueva.Legend = _Leyendas[(int)(BigInteger.Parse("0" + nueva.Cuf, System.Globalization.NumberStyles.HexNumber) % _Leyendas.Length)];
                _facturas[nueva.ExternalId] = nueva;
                return J.Respuesta(Respuesta(nueva, false));
            }
        }

        static Dictionary<string, object> Respuesta(Factura f, bool conEstado)
        {
            var r = new Dictionary<string, object>
            {
                ["id"] = f.Id,
                ["externalId"] = f.ExternalId,
                ["cuf"] = f.Cuf,
                ["emissionDate"] = f.EmissionDate,
                ["emissionType"] = f.EmissionType,
                ["cufd"] = f.Cufd,
                ["invoiceNumber"] = f.InvoiceNumber,
                ["qrcodeString"] = f.QrcodeString,
                ["legend"] = f.Legend
            };
            if (conEstado)
            {
                r["invoiceState"] = f.Estado;
                if (f.FechaAnulacion != null)
                {
                    r["cancellationDate"] = f.FechaAnulacion;
                    r["siatReason"] = f.MotivoAnulacion;
                }
            }
            return r;
        }

        /// <summary>
        /// The daily code of a point of sale: 40 upper-case hex characters, and 15 more as its control code
        /// (the control code ends every CUF issued under it).
        /// </summary>
        string Cufd(int sucursal, int puntoVenta, DateTime fecha)
        {
            // The real CUFD is issued by the tax office each day. Here it is a SHA-256 of the NIT,
            // branch, point of sale and date, so the same point of sale on the same day always
            // gets the same code, and no call to any outside service is made.
            var hash = SHA256.HashData(Encoding.UTF8.GetBytes($"CUFD|{_op.NitEmisor}|{sucursal}|{puntoVenta}|{fecha:yyyyMMdd}"));
            return Convert.ToHexString(hash).Substring(0, 55);
        }

        /// <summary>
        /// CUF from the invoice's own fields: NIT (13) + emission yyyyMMddHHmmssfff (17) + branch (4) + modality 1 +
        /// emission type (1 online, 2 offline) + invoice type 1 + sector 01 + number (10) + point of sale (4), then its
        /// modulo-11 check digit; that decimal string in hex, followed by the control code of the CUFD.
        /// </summary>
        string Cuf(int sucursal, int puntoVenta, DateTime emision, int tipoEmision, int numero, string cufd)
        {
            string nit = new string(_op.NitEmisor.Where(char.IsDigit).ToArray()).PadLeft(13, '0');
            string cadena = nit + emision.ToString("yyyyMMddHHmmssfff") + sucursal.ToString("D4") + "1" + tipoEmision + "1" + "01" +
                            numero.ToString("D10") + puntoVenta.ToString("D4");
            cadena += Modulo11(cadena);
            string hex = BigInteger.Parse(cadena).ToString("X").TrimStart('0');
            string control = cufd.Length > 15 ? cufd.Substring(cufd.Length - 15) : cufd;
            return hex + control;
        }

        static int Modulo11(string digitos)
        {
            int suma = 0, factor = 2;
            for (int i = digitos.Length - 1; i >= 0; i--)
            {
                suma += (digitos[i] - '0') * factor;
                factor = factor == 9 ? 2 : factor + 1;
            }
            int resto = suma % 11;
            return resto == 10 ? 1 : resto == 11 ? 0 : resto;
        }

        async System.Threading.Tasks.Task<IResult> EstadoFactura(HttpContext ctx)
        {
            if (!Autorizado(ctx)) return NoAutorizado();
            var externalId = J.S(await J.Leer(ctx.Request), "externalId");
            lock (_candado)
            {
                if (externalId == null || !_facturas.TryGetValue(externalId, out var f))
                    return Problema(404, "Not Found", $"No existe la factura {externalId}", "factura.no.encontrada");
                return J.Respuesta(Respuesta(f, true));
            }
        }

        async System.Threading.Tasks.Task<IResult> Anular(HttpContext ctx)
        {
            if (!Autorizado(ctx)) return NoAutorizado();
            var a = await J.Leer(ctx.Request);
            string externalId = J.S(a, "externalId"), motivo = J.S(a, "siatReason");
            // The tax office's annulment reasons: 1 badly issued invoice, 2 badly issued note, 3 wrong data, 4 returned goods.
            if (!int.TryParse(motivo, out var m) || m < 1 || m > 4)
                return Problema(400, "Motivo inválido", "siatReason debe ser 1, 2, 3 o 4", "factura.anulacion.motivo");
            lock (_candado)
            {
                if (externalId == null || !_facturas.TryGetValue(externalId, out var f))
                    return Problema(404, "Not Found", $"No existe la factura {externalId}", "factura.no.encontrada");
                if (f.Estado == "CANCELLED")
                    return Problema(400, "Factura ya anulada", $"La factura {f.InvoiceNumber} ya está anulada", "factura.ya.anulada");
                f.Estado = "CANCELLED";
                f.MotivoAnulacion = motivo;
                f.FechaAnulacion = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fff");
                return J.Respuesta(Respuesta(f, true));
            }
        }

        IResult VerificarNit(HttpContext ctx, string nit)
        {
            if (!Autorizado(ctx)) return NoAutorizado();
            // A NIT is 5 to 13 digits with no leading zero.
            bool valido = nit.Length >= 5 && nit.Length <= 13 && nit.All(char.IsDigit) && nit[0] != '0';
            // Only the format is checked here. A well-formed NIT that is not registered still
            // gives true, whereas the real service asks the tax office whether the NIT exists.
            return Results.Text(valido ? "true" : "false", "application/json");
        }

        async System.Threading.Tasks.Task<IResult> ProductosHomologados(HttpContext ctx)
        {
            if (!Autorizado(ctx)) return NoAutorizado();
            var codigos = J.A(await J.Leer(ctx.Request)).Select(c => c.ValueKind == JsonValueKind.String ? c.GetString() : c.GetRawText()).ToList();
            lock (_candado)
            {
                CargarCatalogo();
                var lista = _homologados.Keys.OrderBy(k => k, StringComparer.Ordinal).ToList();
                return J.Respuesta(codigos.Select(c =>
                {
                    int i = lista.FindIndex(k => string.Equals(k, c, StringComparison.OrdinalIgnoreCase));
                    return new Dictionary<string, object>
                    {
                        ["id"] = i < 0 ? null : (object)(i + 1),
                        ["productCode"] = c,
                        ["description"] = i < 0 ? null : _homologados[lista[i]],
                        ["message"] = i < 0 ? "Producto no homologado" : "Producto homologado"
                    };
                }).ToList());
            }
        }

        /// <summary>The company's active products (StockProducto of the --sql catalog) are its homologated catalog.</summary>
        void CargarCatalogo()
        {
            if (_op.Sql == null) return;
            try
            {
                using var con = new SqlConnection(_op.Sql);
                con.Open();
                using var cmd = new SqlCommand("SELECT CodProducto, Articulo FROM SOLTENIX.StockProducto WHERE Activo = 1", con);
                using var r = cmd.ExecuteReader();
                while (r.Read())
                    _homologados[r.GetString(0).Trim()] = r.IsDBNull(1) ? r.GetString(0) : r.GetString(1);
            }
            catch (SqlException e) { Console.Error.WriteLine("Kraken: no product catalog from --sql: " + e.Message); }
        }

        IResult EventosSignificativos(HttpContext ctx)
        {
            if (!Autorizado(ctx)) return NoAutorizado();
            string cafc = ctx.Request.Query["cafc.equals"].ToString();
            // All matching events come back in one page with first always true. Page size, page
            // number and the other paging fields are neither read from the query nor sent back.
            lock (_candado)
                return J.Respuesta(new Dictionary<string, object>
                {
                    ["content"] = _eventos.Where(e => string.IsNullOrEmpty(cafc) || (string)e["cafc"] == cafc).ToList(),
                    ["first"] = true
                });
        }

        Dictionary<string, object> RegistrarEvento(string cafc, int id, string descripcion, string inicio, string fin, string cufd)
        {
            var existente = _eventos.FirstOrDefault(e => id > 0 && (int)e["id"] == id);
            if (existente != null) return existente;
            int nuevoId = id > 0 ? id : _eventos.Count == 0 ? 1 : _eventos.Max(e => (int)e["id"]) + 1;
            // The reception code is here always 900000 plus the event id, where the tax office
            // assigns the real one. When no CUFD is given, the event gets the generated CUFD of
            // branch 0 and point of sale 0 for the current day.
            var evento = new Dictionary<string, object>
            {
                ["cafc"] = cafc,
                ["cufdEvent"] = new Dictionary<string, object> { ["code"] = cufd ?? Cufd(0, 0, DateTime.Now), ["id"] = nuevoId },
                ["id"] = nuevoId,
                ["endDate"] = fin ?? DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"),
                ["initDate"] = inicio ?? DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"),
                ["receptionCode"] = 900000 + nuevoId,
                ["description"] = descripcion ?? "Evento significativo"
            };
            _eventos.Add(evento);
            return evento;
        }
        #endregion
    }
}
