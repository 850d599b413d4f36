/*
 * Links a voucher code in a batch to a product with int quantity, article name and decimal Precio.
 */
namespace Soltenix.Poco.Modelos
{
    public class ValesProductosLotesDto
    {
        public string CodReferencia { get; set; }
        public string CodCliente { get; set; }
        public int CodVale { get; set; }
        public string CodProducto { get; set; }
        public int Cantidad { get; set; }
        public string Articulo { get; set; }
        public decimal Precio { get; set; }
    }
}
