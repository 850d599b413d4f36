/*
 * Voucher row with reference, client, Tipo, FechaEmision and FechaVigencia. CodVale is an int here
 * but a string on FacturTempDto, and Importe is a double.
 */
using System;

namespace Soltenix.Poco.Modelos.Vales
{
    public class RevalidacionValeDto
    {
        public string CodReferencia { get; set; }
        public int CodVale { get; set; }
        public string CodCliente { get; set; }
        public string Cliente { get; set; }
        public string Tipo { get; set; }
        public DateTime FechaEmision { get; set; }
        public DateTime FechaVigencia { get; set; }
        public double Importe { get; set; }
    }
}
