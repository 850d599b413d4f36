/*
 * Records a product quantity for an event by CodEvento and CodProducto, with nullable date and
 * quantity and references to the Eventos and StockProducto rows.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public partial class ProductosEventos
    {
        public int CodEvento { get; set; }
        public Nullable<System.DateTime> FechaRegistro { get; set; }
        public Nullable<int> Cantidad { get; set; }
        public string CodProducto { get; set; }

        public virtual Eventos Eventos { get; set; }
        public virtual StockProducto StockProducto { get; set; }
    }
}
