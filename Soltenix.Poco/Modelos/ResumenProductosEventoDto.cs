/*
 * Summary line of one CodProducto in a CodEvento with Articulo, int Cantidad, decimal Precio,
 * CodUnidad, CodSap and FechaRegistro.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class ResumenProductosEventoDto
    {
        public int CodEvento { get; set; }
        public DateTime FechaRegistro { get; set; }
        public int Cantidad { get; set; }
        public string CodProducto { get; set; }
        public string Articulo { get; set; }
        public decimal Precio { get; set; }
        public string CodUnidad { get; set; }
        public string CodSap { get; set; }
    }
}
