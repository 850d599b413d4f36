/*
 * Links a CodEvento and CodSucursal to a CodProducto or CodInsumo with Articulo text, an int
 * Cantidad and FechaRegistro.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class ProductosInsumosporEventoySucursalDto
    {
        public int CodEvento { get; set; }
        public string CodSucursal { get; set; }
        public DateTime FechaRegistro { get; set; }
        public int Cantidad { get; set; }
        public string CodProducto { get; set; }
        public string CodInsumo { get; set; }
        public string Articulo { get; set; }
    }
}
