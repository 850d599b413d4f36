/*
 * Pairs a decimal Compra value with its FechaCotizacion DateTime.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class CotizacionCompra
    {
        public decimal Compra { get; set; }
        public DateTime FechaCotizacion { get; set; }
    }
}
