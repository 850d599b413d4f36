/*
 * Has the same product, insumo, Cantidad and user members as RecetasDetalleDto, plus a
 * non-nullable Fecha and CodSap, Unidad and Articulo text; no logic.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class RecetasHistorialDto
    {
        public DateTime Fecha { get; set; }
        public string CodProducto { get; set; }
        public string CodInsumo { get; set; }
        public decimal Cantidad { get; set; }
        public string CodUsuario { get; set; }
        public string CodSap { get; set; }
        public string Unidad { get; set; }
        public string Articulo { get; set; }
    }
}
