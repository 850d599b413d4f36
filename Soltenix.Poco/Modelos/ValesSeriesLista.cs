/*
 * Links a series reference to its parent reference, with a Referencia string.
 */
namespace Soltenix.Poco.Modelos
{
    public class ValesSeriesLista
    {
        public string CodReferenciaPadre { get; set; }
        public string CodReferencia { get; set; }
        public string Referencia { get; set; }
    }
}
