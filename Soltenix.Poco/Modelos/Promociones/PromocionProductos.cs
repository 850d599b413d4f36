/*
 * A product name with a Seleccionar flag.
 */
namespace Soltenix.Poco.Modelos.Promociones
{
    public class PromocionProductos
    {
        public string Producto { get; set; }
        public bool Seleccionar { get; set; }
    }
}
