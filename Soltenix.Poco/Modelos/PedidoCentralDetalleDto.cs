/*
 * One CodInsumo line of NumPedido at CodSucursal with decimal Cantidad, CantidadRecibida, Parcial
 * and SaldoActual; none is derived from another here.
 */
namespace Soltenix.Poco.Modelos
{
    public class PedidoCentralDetalleDto
    {
        public string CodSucursal { get; set; }
        public int NumPedido { get; set; }
        public string CodInsumo { get; set; }
        public decimal Cantidad { get; set; }
        public decimal CantidadRecibida { get; set; }
        public decimal Parcial { get; set; }
        public decimal SaldoActual { get; set; }
    }
}
