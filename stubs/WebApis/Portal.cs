// Stand-in for the web portal of online orders that UploadApp (and FacturacionManager.EnvioPortalWebPost) post invoice
// states to: POST appSetting UrlWebApi + Config WC_WEBAPIPORTAL, e.g. http://127.0.0.1:5080/ + portal/api/pedidos/estado.
//   POST /portal/api/pedidos/estado   body DatosPostPortalWebDto {"Estado","Factura","PortalId"},
//        "Authorization: Bearer " + lower-case hex MD5(WC_LLAVEPORTAL + today's yyyyMMdd)
//   → PostRespDto {"data":{"status":true,"created_at":…},"info":[…]}; status false, with the reason in info, when it
//     refuses: a wrong bearer, an unknown PortalId (--portales), no invoice number or no state.
// Every post is kept (GET /stand-in/recibidos?servicio=portal, and the --recibidos folder).
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace WebApisStandIn
{
    public sealed class Portal
    {
        readonly Opciones _op;

        public Portal(Opciones op) { _op = op; }

        public void Mapear(WebApplication app)
        {
            app.MapPost("/" + _op.RutaPortal, Extensiones.H(Recibir)).De("portal");
        }

        /// <summary>The day's bearer: MD5 of the key followed by the local date, as Seguridad.GetMD5 writes it.</summary>
        string TokenDelDia() =>
            Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(_op.LlavePortal + DateTime.Now.ToString("yyyyMMdd")))).ToLowerInvariant();

        async Task<IResult> Recibir(HttpContext ctx)
        {
            var cuerpo = await J.Leer(ctx.Request);
            var motivos = new List<string>();
            if (ctx.Request.Headers.Authorization.ToString() != "Bearer " + TokenDelDia()) motivos.Add("Token no válido");
            if (cuerpo == null) motivos.Add("El cuerpo no es JSON");
            else
            {
                if (!_op.Portales.Contains(J.I(cuerpo, "PortalId"))) motivos.Add($"PortalId {J.I(cuerpo, "PortalId")} desconocido");
                if (J.I(cuerpo, "Factura") <= 0) motivos.Add("Falta el número de factura");
                if (string.IsNullOrWhiteSpace(J.S(cuerpo, "Estado"))) motivos.Add("Falta el estado");
            }
            bool aceptado = motivos.Count == 0;
            if (aceptado) motivos.Add($"Factura {J.I(cuerpo, "Factura")} del portal {J.I(cuerpo, "PortalId")}: {J.S(cuerpo, "Estado")}");
            return J.Respuesta(new Dictionary<string, object>
            {
                ["data"] = new Dictionary<string, object> { ["status"] = aceptado, ["created_at"] = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss") },
                ["info"] = motivos
            });
        }
    }
}
