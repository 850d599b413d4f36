/*
 * Narrower shape of an online payment: delivery code and number, payment type id, amount and
 * registration time, without portal, invoice or branch.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class TipoPagosOnLineIdDto
    {
        public string CodDelivery { get; set; }
        public int Delivery { get; set; }
        public int TipoPagoId { get; set; }
        public decimal Monto { get; set; }
        public DateTime FechaRegistro { get; set; }
    }
}
