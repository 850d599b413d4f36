/*
 * Product lookup row with CodProducto, Unidad, Descripcion and a decimal Precio, and no behavior.
 */
namespace Soltenix.Poco.Modelos
{
    public class ProductosBusquedaDto
    {
        public string CodProducto { get; set; }
        public string Unidad { get; set; }
        public string Descripcion { get; set; }
        public decimal Precio { get; set; }
    }
}
