/*
 * Temporary counterpart of MaterialUsoProduccion. It drops the Jornalizacion number and date and
 * uses NroHabilitacionCajero, which together with the Cajeros reference ties the usage to a
 * cashier session. It also points to its FacturTemp, insumo, product and production type.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public partial class MaterialUsoProduccionTemporal
    {
        public int NroHabilitacionCajero { get; set; }
        public string CodSucursal { get; set; }
        public int IdFactur { get; set; }
        public string CodProducto { get; set; }
        public string CodInsumo { get; set; }
        public string CodTipoProduccion { get; set; }
        public decimal Cantidad { get; set; }
    
        public virtual Cajeros Cajeros { get; set; }
        public virtual FacturTemp FacturTemp { get; set; }
        public virtual StockInsumo StockInsumo { get; set; }
        public virtual StockProducto StockProducto { get; set; }
        public virtual TipoProduccion TipoProduccion { get; set; }
    }
}
