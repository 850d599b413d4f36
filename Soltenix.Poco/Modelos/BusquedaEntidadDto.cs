/*
 * Minimal Codigo and Nombre pair of strings, each null until set.
 */
namespace Soltenix.Poco.Modelos
{
    public class BusquedaEntidadDto
    {
        public string Codigo { get; set; }
        public string Nombre { get; set; }
    }
}
