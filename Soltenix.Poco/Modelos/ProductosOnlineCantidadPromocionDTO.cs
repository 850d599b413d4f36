/*
 * Counts units per Nombre on one Factura under a NumAutorizacion; Factura and Cantidad are ints.
 */
using System.ComponentModel.DataAnnotations;

namespace Soltenix.Poco.Modelos
{
    public class ProductosOnlineCantidadPromocionDto
    {
        public string NumAutorizacion { get; set; }

        public int Factura { get; set; }
        public string Nombre { get; set; }
        public int Cantidad { get; set; }
    }
}
