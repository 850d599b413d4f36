/*
 * Links a CodProducto to a CodInsumo with a decimal Cantidad and a CodUsuario.
 */
namespace Soltenix.Poco.Modelos
{
    public class RecetasDetalleDto
    {
        public string CodProducto { get; set; }
        public string CodInsumo { get; set; }
        public decimal Cantidad { get; set; }
        public string CodUsuario { get; set; }
    }
}
