/*
 * Lists a product code and quantity for one voucher of a series and client, with references to the
 * client account and the series.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public class ValesProductos
    {
        public string CodReferencia { get; set; }
        public int CodVale { get; set; }
        public string CodCliente { get; set; }
        public string CodProducto { get; set; }
        public int Cantidad { get; set; }

        public virtual ClientesCuentasPorCobrar ClientesCuentasPorCobrar { get; set; }
        public virtual ValesSeries ValesSeries { get; set; }
    }
}
