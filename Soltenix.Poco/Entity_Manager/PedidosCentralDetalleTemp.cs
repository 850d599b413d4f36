/*
 * Mirror of PedidosCentralDetalle for PedidosCentralTemp, with the same quantity fields. It
 * references the temporary order and the insumo.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public partial class PedidosCentralDetalleTemp
    {
        public string CodSucursal { get; set; }
        public int NumPedido { get; set; }
        public string CodInsumo { get; set; }
        public decimal Cantidad { get; set; }
        public decimal CantidadRecibida { get; set; }
        public decimal Parcial { get; set; }
        public decimal SaldoActual { get; set; }
    
        public virtual PedidosCentralTemp PedidosCentralTemp { get; set; }
        public virtual StockInsumo StockInsumo { get; set; }
    }
}
