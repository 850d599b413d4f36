// Stand-in for the bank (BCP) QR-payment bridge that PagosQRManager.BcpPuenteWebApi posts to (Config WDOM_PUENTE_BCP,
// e.g. http://127.0.0.1:5080/). The bridge relays to the bank the call named by Url with the account's credentials:
//   POST /WebApiPuenteBcp/ObtenerQr    RequestQrDto (Url "api/V4/Qr/Generated") → {"State":"00","Message",
//        "Data":{"id","qrImage" (PNG, base64, a QR of the payment),"expirationDate","status":"C","description",…}}
//   POST /WebApiPuenteBcp/ConsultaQr   ConsultaRequestQrDto (Url "api/V3/Qr/Consult") → {"State":"00","Message",
//        "Data":{"status","description","expirationDate","operationNumber","receiverAccount","receiverName","receiverDocument"}}
// Status: "C" created and waiting for the payer, "P" paid, "V" expired (Expiration "dd/hh:mm" after creation). Nobody
// pays here unless a test says so: POST /stand-in/qr/{id}/pagar (body optional {"Nombre","Documento"}) pays QR {id}.
// Refusals (wrong user or password, missing fields, unknown QR) answer State "01"/"02"/"03" with a Message and no Data.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using QRCoder;

namespace WebApisStandIn
{
    public sealed class PuenteBcp
    {
        readonly Opciones _op;
        readonly Dictionary<int, Qr> _qrs = new Dictionary<int, Qr>();
        int _ultimoId = (int)(DateTime.UtcNow - new DateTime(2025, 1, 1)).TotalSeconds;
        long _ultimaOperacion = 7000000;

        sealed class Qr
        {
            public int Id;
            public string BusinessCode, Moneda, Glosa, Sucursal, Estado, Pagador, DocumentoPagador;
            public decimal Monto;
            public DateTime Vence;
            public long? Operacion;
        }

        public PuenteBcp(Opciones op) { _op = op; }

        public void Mapear(WebApplication app)
        {
            app.MapPost("/WebApiPuenteBcp/ObtenerQr", Extensiones.H(ObtenerQr)).De("bcp");
            app.MapPost("/WebApiPuenteBcp/ConsultaQr", Extensiones.H(ConsultaQr)).De("bcp");
            app.MapPost("/stand-in/qr/{id:int}/pagar", async (HttpContext c, int id) =>
            {
                var pagador = await J.Leer(c.Request);
                lock (_qrs)
                {
                    if (!_qrs.TryGetValue(id, out var qr)) return Results.NotFound(new { Message = $"No existe el QR {id}" });
                    Actualizar(qr);
                    if (qr.Estado != "C") return Results.Conflict(new { Message = $"El QR {id} no se puede pagar: estado {qr.Estado}" });
                    qr.Estado = "P";
                    qr.Operacion = ++_ultimaOperacion;
                    qr.Pagador = J.S(pagador, "Nombre") ?? "CLIENTE QR";
                    qr.DocumentoPagador = J.S(pagador, "Documento") ?? "0";
                    return J.Respuesta(new { Id = id, Status = qr.Estado, OperationNumber = qr.Operacion });
                }
            });
        }

        static IResult Estado(string estado, string mensaje, object datos = null) =>
            J.Respuesta(new Dictionary<string, object> { ["State"] = estado, ["Message"] = mensaje, ["Data"] = datos });

        /// <summary>The bridge's own checks: the account's credentials, the bank call it is asked to relay, the correlation id.</summary>
        string Rechazo(System.Text.Json.JsonElement? req, string url)
        {
            if (J.S(req, "Usuario") != _op.BcpUsuario || J.S(req, "Password") != _op.BcpClave) return "Usuario o contraseña del servicio incorrectos";
            if (J.S(req, "Url") != url) return $"El servicio {J.S(req, "Url")} no existe";
            if (string.IsNullOrWhiteSpace(J.S(J.P(req, "Header"), "Correlation-Id"))) return "Falta la cabecera Correlation-Id";
            return null;
        }

        async Task<IResult> ObtenerQr(HttpContext ctx)
        {
            var req = await J.Leer(ctx.Request);
            var rechazo = Rechazo(req, "api/V4/Qr/Generated");
            if (rechazo != null) return Estado("01", rechazo);
            var q = J.P(req, "RequestObtenerQrDto");
            decimal monto = J.D(q, "Amount") ?? 0;
            string moneda = J.S(q, "Currency");
            if (monto <= 0) return Estado("02", "El monto debe ser mayor a cero");
            if (moneda != "BOB" && moneda != "USD") return Estado("02", $"Moneda {moneda} no válida");
            foreach (var campo in new[] { "AppUserId", "BusinessCode", "PublicToken", "ServiceCode" })
                if (string.IsNullOrWhiteSpace(J.S(q, campo))) return Estado("02", $"Falta {campo}");
            var vence = DateTime.Now.Add(Duracion(J.S(q, "Expiration")));

            Qr qr;
            lock (_qrs)
            {
                qr = new Qr
                {
                    Id = ++_ultimoId,
                    BusinessCode = J.S(q, "BusinessCode"),
                    Moneda = moneda,
                    Monto = monto,
                    Glosa = J.S(q, "Gloss"),
                    Sucursal = J.S(q, "BranchOffice"),
                    Vence = vence,
                    Estado = "C"
                };
                _qrs[qr.Id] = qr;
            }
            // The image is a real QR holding the payment the payer's bank app would read.
            string contenido = $"BCP|{_op.BcpCuenta}|{qr.Id}|{monto.ToString("0.00", CultureInfo.InvariantCulture)}|{moneda}|{qr.Glosa}|{vence:yyyy-MM-dd HH:mm:ss}";
            using var generador = new QRCodeGenerator();
            using var datos = generador.CreateQrCode(contenido, QRCodeGenerator.ECCLevel.M);
            var png = new PngByteQRCode(datos).GetGraphic(4);
            return Estado("00", "QR generado", new Dictionary<string, object>
            {
                ["id"] = qr.Id.ToString(CultureInfo.InvariantCulture),
                ["qrImage"] = Convert.ToBase64String(png),
                ["expirationDate"] = vence.ToString("yyyy-MM-dd HH:mm:ss"),
                ["status"] = qr.Estado,
                ["description"] = "Pendiente de pago",
                ["operationNumber"] = null,
                ["receiverAccount"] = _op.BcpCuenta,
                ["receiverName"] = _op.BcpTitular,
                ["receiverDocument"] = (qr.Sucursal ?? "").Split('-')[0]
            });
        }

        async Task<IResult> ConsultaQr(HttpContext ctx)
        {
            var req = await J.Leer(ctx.Request);
            var rechazo = Rechazo(req, "api/V3/Qr/Consult");
            if (rechazo != null) return Estado("01", rechazo);
            var q = J.P(req, "RequestConsultaQrDto");
            int id = J.I(q, "Id");
            lock (_qrs)
            {
                if (!_qrs.TryGetValue(id, out var qr) || qr.BusinessCode != J.S(q, "BusinessCode"))
                    return Estado("03", $"No existe el QR {id}");
                Actualizar(qr);
                return Estado("00", "Consulta realizada", new Dictionary<string, object>
                {
                    ["status"] = qr.Estado,
                    ["description"] = qr.Estado == "P" ? "Pagado" : qr.Estado == "V" ? "Vencido" : "Pendiente de pago",
                    ["expirationDate"] = qr.Vence.ToString("yyyy-MM-dd HH:mm:ss"),
                    ["operationNumber"] = qr.Operacion,
                    ["receiverAccount"] = _op.BcpCuenta,
                    ["receiverName"] = _op.BcpTitular,
                    ["receiverDocument"] = (qr.Sucursal ?? "").Split('-')[0]
                });
            }
        }

        static void Actualizar(Qr qr)
        {
            if (qr.Estado == "C" && DateTime.Now > qr.Vence) qr.Estado = "V";
        }

        /// <summary>Expiration "dd/hh:mm", e.g. "00/01:00" = one hour; anything else gives one hour.</summary>
        static TimeSpan Duracion(string texto)
        {
            var p = (texto ?? "").Split('/', ':');
            if (p.Length == 3 && int.TryParse(p[0], out var d) && int.TryParse(p[1], out var h) && int.TryParse(p[2], out var m) && d + h + m > 0)
                return new TimeSpan(d, h, m, 0);
            return TimeSpan.FromHours(1);
        }
    }
}
