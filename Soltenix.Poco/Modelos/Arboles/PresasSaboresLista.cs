/*
 * Tree row: a CodPresas under a parent code, with its name.
 */
namespace Soltenix.Poco.Modelos.Arboles
{
    public class PresasSaboresLista
    {
        public string CodPresasPadre { get; set; }
        public string CodPresas { get; set; }
        public string Nombre { get; set; }
    }
}
