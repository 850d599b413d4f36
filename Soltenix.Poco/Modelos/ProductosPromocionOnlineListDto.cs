/*
 * Lists a CodProducto with its Articulo, an int Cantidad and an Activo flag.
 */
namespace Soltenix.Poco.Modelos
{
    public class ProductosPromocionOnlineListDto
    {
        public string CodProducto { get; set; }
        public string Articulo { get; set; }
        public int Cantidad { get; set; }
        public bool Activo { get; set; }
    }
}
