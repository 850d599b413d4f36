/*
 * Carries a voucher's code, type, client, batch, validity, value, quantity, product code and name,
 * branch and redemption state. ValorVale is a string rather than a number, and FechaCanje is
 * non-nullable, so an unredeemed voucher still carries a DateTime, DateTime.MinValue if never set.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class ObtenerCodigoValeQrDto
    {
        public string CodReferencia { get; set; }
        public int CodVale { get; set; }
        public string CodTipoVale { get; set; }
        public string CodCliente { get; set; }
        public int NumLiberado { get; set; }
        public DateTime FechaInicio { get; set; }
        public DateTime FechaExpiracion { get; set; }
        public string ValorVale { get; set; }
        public int Cantidad { get; set; }
        public string Codigo { get; set; }
        public string Nombre { get; set; }
        public string CodSucursal { get; set; }
        public bool Canjeado { get; set; }
        public DateTime FechaCanje { get; set; }
    }
}
