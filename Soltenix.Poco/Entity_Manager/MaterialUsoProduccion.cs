/*
 * Records the quantity of an insumo consumed for a product under a production type. The record is
 * tied to a branch, an invoice id and a Jornalizacion number, and references the insumo, product
 * and production type records.
 */
namespace Soltenix.Poco.Entity_Manager
{
    using System;
    
    public partial class MaterialUsoProduccion
    {
        public int Jornalizacion { get; set; }
        public string CodSucursal { get; set; }
        public int IdFactur { get; set; }
        public string CodProducto { get; set; }
        public string CodInsumo { get; set; }
        public string CodTipoProduccion { get; set; }
        public System.DateTime Fecha { get; set; }
        public decimal Cantidad { get; set; }
    
        public virtual StockInsumo StockInsumo { get; set; }
        public virtual StockProducto StockProducto { get; set; }
        public virtual TipoProduccion TipoProduccion { get; set; }
    }
}
