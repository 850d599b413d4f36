/*
 * Pairs two int keys with a line of text and a reference to the related TextoFactura.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public class ConfigImpresionFactura
    {
        public int IdTexto { get;set; }
        public int Seccion { get;set; }
        public string TextoLinea { get;set; }

        public virtual TextoFactura TextoFactura { get;set; }
    }
}
