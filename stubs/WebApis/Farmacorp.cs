// Stand-in for the partner's external-voucher service that FarmaclubApiClient calls (Config WC_URL_FRMCÒRP, e.g.
// http://127.0.0.1:5080/farmacorp/):
//   PUT /farmacorp/redeem   body {"code":"…"}, headers "<WC_HEAD_FRMCÒRP>: <WC_KEY_FRMCÒRP>" and
//                           "<WC_SIGN_FRMCÒRP>: lower-case hex HMAC-SHA256(key = WC_KEYS_FRMCÒRP, data = the body's bytes)"
//   → VoucherData {"status":true,"msg","data":{name,ci,phone,points,sku,productName,code,statusId,statusDescription,
//     emissionDate,expirationDate,renovateNote}}: the voucher is redeemed, once. A wrong key or signature is HTTP 401;
//     an unknown, already redeemed or expired voucher is status false with the reason in msg.
// The partner issues the vouchers; here a test issues them with POST /stand-in/farmacorp/vales (see Program.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace WebApisStandIn
{
    public sealed class Farmacorp
    {
        readonly Opciones _op;
        readonly Dictionary<string, Dictionary<string, object>> _vales = new Dictionary<string, Dictionary<string, object>>(StringComparer.Ordinal);

        public Farmacorp(Opciones op) { _op = op; }

        public void Mapear(WebApplication app)
        {
            app.MapPut("/farmacorp/redeem", Extensiones.H(Canjear)).De("farmacorp");
            app.MapPost("/stand-in/farmacorp/vales", Extensiones.H(async c =>
            {
                var lista = J.A(await J.Leer(c.Request));
                lock (_vales)
                    foreach (var v in lista)
                        _vales[J.S(v, "code")] = new Dictionary<string, object>
                        {
                            ["name"] = J.S(v, "name"),
                            ["ci"] = J.S(v, "ci"),
                            ["phone"] = J.S(v, "phone"),
                            ["points"] = J.I(v, "points"),
                            ["sku"] = J.S(v, "sku"),
                            ["productName"] = J.S(v, "productName"),
                            ["code"] = J.S(v, "code"),
                            ["statusId"] = 1,
                            ["statusDescription"] = "VIGENTE",
                            ["emissionDate"] = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"),
                            ["expirationDate"] = (J.F(v, "expirationDate") ?? DateTime.Today.AddMonths(1)).ToString("yyyy-MM-ddTHH:mm:ss"),
                            ["renovateNote"] = null
                        };
                return J.Respuesta(new { emitidos = lista.Count });
            }));
        }

        static IResult Respuesta(bool estado, string mensaje, object datos = null, int http = 200) =>
            J.Respuesta(new Dictionary<string, object> { ["status"] = estado, ["msg"] = mensaje, ["data"] = datos }, http);

        async Task<IResult> Canjear(HttpContext ctx)
        {
            using var copia = new MemoryStream();
            await ctx.Request.Body.CopyToAsync(copia);
            byte[] cuerpo = copia.ToArray();

            if (ctx.Request.Headers[_op.FarmacorpCabecera].ToString() != _op.FarmacorpLlave)
                return Respuesta(false, "Llave de miembro inválida", null, 401);
            string esperada = Convert.ToHexString(HMACSHA256.HashData(Encoding.UTF8.GetBytes(_op.FarmacorpSecreto), cuerpo)).ToLowerInvariant();
            if (ctx.Request.Headers[_op.FarmacorpFirmaCabecera].ToString() != esperada)
                return Respuesta(false, "Firma inválida", null, 401);

            string codigo = J.S(J.Analizar(Encoding.UTF8.GetString(cuerpo)), "code");
            lock (_vales)
            {
                if (codigo == null || !_vales.TryGetValue(codigo, out var vale))
                    return Respuesta(false, $"El vale {codigo} no existe");
                if ((int)vale["statusId"] == 2)
                    return Respuesta(false, $"El vale {codigo} ya fue canjeado", vale);
                if (DateTime.Parse((string)vale["expirationDate"]) < DateTime.Now)
                {
                    vale["statusId"] = 3;
                    vale["statusDescription"] = "VENCIDO";
                    return Respuesta(false, $"El vale {codigo} está vencido", vale);
                }
                vale["statusId"] = 2;
                vale["statusDescription"] = "CANJEADO";
                return Respuesta(true, "Vale canjeado", vale);
            }
        }
    }
}
