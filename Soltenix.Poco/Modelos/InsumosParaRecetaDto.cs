/*
 * Five strings for one CodInsumo: CodSap, Articulo, and two unit descriptions, UnidadReceta and
 * UnidadManipuleo.
 */
namespace Soltenix.Poco.Modelos
{
    public class InsumosParaRecetaDto
    {
        public string CodInsumo { get; set; }
        public string CodSap { get; set; }
        public string Articulo { get; set; }
        public string UnidadReceta { get; set; }
        public string UnidadManipuleo { get; set; }
    }
}
