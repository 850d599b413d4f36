/*
 * Ties one CodProducto and its Articulo to a CodEvento with an int Cantidad.
 */
namespace Soltenix.Poco.Modelos
{
    public class ProductosPorEventoDto
    {
        public int CodEvento { get; set; }
        public string CodProducto { get; set; }
        public string Articulo { get; set; }
        public int Cantidad { get; set; }
    }
}
