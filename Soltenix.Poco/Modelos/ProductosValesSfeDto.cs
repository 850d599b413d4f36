/*
 * Precio and SubTotal are nullable decimals; nothing here computes SubTotal from Precio and
 * Cantidad.
 */
namespace Soltenix.Poco.Modelos
{
    public class ProductosValesSfeDto
    {
        public string CodProducto { get; set; }
        public string Articulo { get; set; }
        public decimal? Precio { get; set; }
        public int Cantidad { get; set; }
        public decimal? SubTotal { get; set; }
    }
}
