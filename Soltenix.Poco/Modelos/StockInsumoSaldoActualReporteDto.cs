/*
 * Plain holder of CodSap, CodInsumo, NombreInsumo and Unidad text plus decimal CantidadActual,
 * StockMaximo and StockMinimo, which default to 0 when unset.
 */
namespace Soltenix.Poco.Modelos
{
    public class StockInsumoSaldoActualReporteDto
    {
        public string CodSap { get; set; }
        public string CodInsumo { get; set; }
        public string NombreInsumo { get; set; }
        public string Unidad { get; set; }
        public decimal CantidadActual { get; set; }
        public decimal StockMaximo { get; set; }
        public decimal StockMinimo { get; set; }
        
    }
}
