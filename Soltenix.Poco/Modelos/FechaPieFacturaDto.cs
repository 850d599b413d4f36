/*
 * Holds an IdTexto and a FechaInicio, both typed as strings.
 */
namespace Soltenix.Poco.Modelos
{
    public class FechaPieFacturaDto
    {
        public string IdTexto { get; set; }
        public string FechaInicio { get; set; }
    }
}
