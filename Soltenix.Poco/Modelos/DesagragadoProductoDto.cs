/*
 * Maps one CodProducto to a CodInsumo with a decimal Cantidad.
 */
namespace Soltenix.Poco.Modelos
{
    public class DesagragadoProductoDto
    {
        public string CodProducto { get; set; }
        public string CodInsumo { get; set; }
        public decimal Cantidad { get; set; }
    }
}
