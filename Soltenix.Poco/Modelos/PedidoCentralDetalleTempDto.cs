/*
 * Has exactly the same property names and types as PedidoCentralDetalleDto, so values map across
 * one to one by name.
 */
namespace Soltenix.Poco.Modelos
{
    public class PedidoCentralDetalleTempDto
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
