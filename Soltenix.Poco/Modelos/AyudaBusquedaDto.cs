/*
 * Holds a Codigo and a Nombre as settable strings, both null until assigned.
 */
namespace Soltenix.Poco.Modelos
{
    public class AyudaBusquedaDto
    {
        public string Codigo { get; set; }
        public string Nombre { get; set; }
    }
}
