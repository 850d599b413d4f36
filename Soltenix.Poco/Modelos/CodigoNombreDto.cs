/*
 * A plain code and name string pair, with no logic.
 */
namespace Soltenix.Poco.Modelos
{
    public class CodigoNombreDto
    {
        public string Codigo { get; set; }
        public string Nombre { get; set; }
    }
}
