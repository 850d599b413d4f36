/*
 * Detail line of a branch transfer: operation number, sending and receiving branch codes, input
 * code, quantity and current balance.
 */
namespace Soltenix.Poco.Modelos.Inventarios
{
    public class TransferenciaSucursalDetalleDto
    {
        public int NumOperacionTransferencia { get; set; }
        public string SucSale { get; set; }
        public string SucRecibe { get; set; }
        public string CodInsumo { get; set; }
        public decimal Cantidad { get; set; }
        public decimal SaldoActual { get; set; }
        /// <summary>
        /// Nullable, so a line with nothing recorded as received stays null, which is not the same
        /// as zero.
        /// </summary>
        public decimal? Recibido { get; set; }

    }
}
