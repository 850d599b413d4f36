namespace Soltenix.Poco.Modelos
{
    /// <summary>
    /// Ingredient shortfall for one article: which CodInsumo lacks how much.
    /// </summary>
    public class InsumosFaltantesDeProductoDto
    {
        public string Articulo { get; set; }
        public string CodInsumo { get; set; }
        public decimal Cantidad { get; set; }
    }
}
