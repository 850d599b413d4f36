/*
 * One item of a pay-later table order: product, integer quantity, description, unit price, amount
 * owed, and piece and soda choices. It references the product.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public partial class PedidosPostPago
    {
        public int PedidosPostPagoId { get; set; }
        public string Mesa { get; set; }
        public string CodProducto { get; set; }
        public int Cantidad { get; set; }
        public string Descripcion { get; set; }
        public decimal PrecioU { get; set; }
        public decimal Debe { get; set; }
        public string Presa { get; set; }
        public string Soda { get; set; }
    
        public virtual StockProducto StockProducto { get; set; }
    }
}
