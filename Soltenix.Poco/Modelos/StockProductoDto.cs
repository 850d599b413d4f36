/*
 * Plain product row: Precio, CantidadReferencia and Refrigerio are nullable, while Activo and
 * Extra are plain bools. It carries Unidad and CodUnidad as two separate strings and has no logic.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class StockProductoDto
    {
        public string CodProducto { get; set; }
        public string CodProductoPadre { get; set; }
        public bool Activo { get; set; }
        public string Articulo { get; set; }
        public Nullable<decimal> Precio { get; set; }
        public string Unidad { get; set; }
        public string CodSap { get; set; }
        public Nullable<int> CantidadReferencia { get; set; }
        public bool Extra { get; set; }
        public Nullable<bool> Refrigerio { get; set; }
        public string CodUnidad { get; set; }
    }
}
