/*
 * Has the same fields as RecetasDetalle plus a required Fecha, so rows for one product and insumo
 * can be told apart by date, and refers to the StockInsumo and StockProducto rows.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public partial class RecetasHistorial
    {
        public System.DateTime Fecha { get; set; }
        public string CodProducto { get; set; }
        public string CodInsumo { get; set; }
        public decimal Cantidad { get; set; }
        public string CodUsuario { get; set; }

        public virtual StockInsumo StockInsumo { get; set; }
        public virtual StockProducto StockProducto { get; set; }
    }
}
