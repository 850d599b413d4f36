/*
 * Sales summary by TIPO, branch and TIPO_VENTA with VENTAS, DESCUENTO and NUMFACTURAS. The
 * FECHA_DESDE and FECHA_HASTA range repeats on each row.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class VentasPorRestauranteDto
    {
        public string TIPO { get; set; }
        public string NOMBRE_SUCURSAL { get; set; }
        public string TIPO_VENTA { get; set; }
        public decimal VENTAS { get; set; }
        public decimal DESCUENTO { get; set; }
        public int NUMFACTURAS { get; set; }
        public DateTime FECHA_DESDE { get; set; }
        public DateTime FECHA_HASTA { get; set; }

    }
}
