/*
 * Ties CodSucursal and CodInsumo to a decimal Cantidad and stock bounds, with NombreSucursal text;
 * nothing keeps StockMinimo at or below StockMaximo.
 */
namespace Soltenix.Poco.Modelos
{
   public class StockInsumoSaldoActualDto
    {
        public string CodSucursal { get; set; }
        public decimal Cantidad { get; set; }
        public string CodInsumo { get; set; }
        public decimal StockMinimo { get; set; }
        public decimal StockMaximo { get; set; }
        public string NombreSucursal { get; set; }
    }
}
