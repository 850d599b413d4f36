/*
 * Holds one delivery number with its description, registration time, Transporte value and decimal
 * total.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class ReservasDeliveryDto
    {
        public int Delivery { get; set; }
        public string Descripcion { get; set; }
        public DateTime FechaRegistro { get; set; }
        public string Transporte { get; set; }
        public decimal Total { get; set; }
    }
}
