/*
 * Pairs an int IdTexto and an int Seccion with one TextoLinea string.
 */
namespace Soltenix.Poco.Modelos
{
    public class ConfigImpresionFacturaDto
    {
        public int IdTexto { get; set; }
        public int Seccion { get; set; }
        public string TextoLinea { get; set; }
    }
}
