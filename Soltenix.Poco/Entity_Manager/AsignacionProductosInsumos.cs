/*
 * Row linking a product code and a CodInsumo for a branch, with an optional event code,
 * registration date and quantity. Virtual links reach the Eventos, StockInsumo and StockProducto
 * rows that these codes refer to.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public partial class AsignacionProductosInsumos
    {
        public int AsignacionProductosInsumosId { get; set; }
        public Nullable<int> CodEvento { get; set; }
        public string CodSucursal { get; set; }
        public Nullable<System.DateTime> FechaRegistro { get; set; }    
        /// <summary>
        /// Nullable, so a missing quantity stays null rather than zero.
        /// </summary>
        public Nullable<int> Cantidad { get; set; }
        public string CodProducto { get; set; }
        public string CodInsumo { get; set; }

        public virtual Eventos Eventos { get; set; }
        public virtual StockInsumo StockInsumo { get; set; }
        public virtual StockProducto StockProducto { get; set; }
    }
}
