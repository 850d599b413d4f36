/*
 * A plain property bag with no logic; Total is a decimal, so amounts keep exact decimal cents
 * rather than taking on binary floating-point rounding.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    /// <summary>
    /// One delivery reservation with its customer (spObtieneDatosReservaDelivery).
    /// </summary>
    public class DatosReservaDeliveryDto
    {
        public int Delivery { get; set; }
        public string CodDelivery { get; set; }
        public string Descripcion { get; set; }
        public DateTime FechaRegistro { get; set; }
        public string Transporte { get; set; }
        public decimal Total { get; set; }
    }
}
