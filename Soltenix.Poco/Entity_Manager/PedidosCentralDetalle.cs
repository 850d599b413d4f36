/*
 * One insumo line of a central order: quantity asked, quantity received, a partial amount and a
 * stored stock balance. It references the order and the insumo.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public partial class PedidosCentralDetalle
    {
        public string CodSucursal { get; set; }
        public int NumPedido { get; set; }
        public string CodInsumo { get; set; }
        public decimal Cantidad { get; set; }
        public decimal CantidadRecibida { get; set; }
        public decimal Parcial { get; set; }
        public decimal SaldoActual { get; set; }
    
        public virtual PedidosCentral PedidosCentral { get; set; }
        public virtual StockInsumo StockInsumo { get; set; }
    }
}
