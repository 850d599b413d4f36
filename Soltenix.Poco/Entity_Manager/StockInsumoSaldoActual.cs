/*
 * Keeps the Cantidad of a CodInsumo in a CodSucursal alongside StockMinimo and StockMaximo, all
 * decimal, with references to both the StockInsumo and Sucursales records.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public partial class StockInsumoSaldoActual
    {
        public string CodSucursal { get; set; }
        public decimal Cantidad { get; set; }
        public string CodInsumo { get; set; }
        public decimal StockMinimo { get; set; }
        public decimal StockMaximo { get; set; }

        public virtual StockInsumo StockInsumo { get; set; }
        public virtual Sucursales Sucursales { get; set; }
    }
}
