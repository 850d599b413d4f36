/*
 * Pairs a batch number with a Nombre string.
 */
namespace Soltenix.Poco.Modelos
{
    public class ValesSeriesNumLiberadoDto
    {
        public int NumLiberado { get; set; }
        public string Nombre { get; set; }
    }
}
