/*
 * Plain holder of Articulo, CodInsumo, a decimal Cantidad and DescripcionUnidad text.
 */
namespace Soltenix.Poco.Modelos
{
   public class InsumosNecesariosDeProductoDto
    {
        public string Articulo { get; set; }
        public string CodInsumo { get; set; }
        public decimal Cantidad { get; set; }
        public string DescripcionUnidad { get; set; }
    }
}
