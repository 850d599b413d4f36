/*
 * Records one online payment: delivery code and number, payment type id, amount, portal id,
 * invoice id, branch, discount code and registration time.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class TipoPagosOnLineDto
    {
        public string CodDelivery { get; set; }
        public int Delivery { get; set; }
        public int TipoPagoId { get; set; }
        public decimal Monto { get; set; }
        public int PortalId { get; set; }
        public int IdFactur { get; set; }
        public string CodSucursal { get; set; }
        public string CodDescuento { get; set; }
        public DateTime FechaRegistro { get; set; }
    }
}
