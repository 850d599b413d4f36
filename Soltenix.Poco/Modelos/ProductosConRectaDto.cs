/*
 * Plain holder of just a product code and a product name.
 */
namespace Soltenix.Poco.Modelos
{
    public class ProductosConRectaDto
    {
        public string CodProducto { get; set; }
        public string NombreProducto { get; set; }
    }
}
