/*
 * Four strings for one CodInsumo: Articulo, DescripcionUnidad and Familia.
 */
namespace Soltenix.Poco.Modelos
{
    public class PlantillaStockInsumosDto
    {
        public string CodInsumo { get; set; }
        public string Articulo { get; set; }
        public string DescripcionUnidad { get; set; }
        public string Familia { get; set; }
    }
}
