/*
 * Holds one product of a voucher batch: reference, client, int quantity, decimal price, product
 * code and name.
 */
namespace Soltenix.Poco.Modelos
{
    public class ProductoValesLotesDto
    {
        public string CodReferencia { get; set; }
        public string CodCliente { get; set; }
        public int Cantidad { get; set; }
        public decimal Precio { get; set; }
        public string CodProducto { get; set; }
        public string Articulo { get; set; }
    }
}
