/*
 * Holds a single integer count that stays zero until a caller sets it.
 */
namespace Soltenix.Poco.Modelos
{
    public class ResGrabaSvOinvDto
    {
        public int cantidadProcesada { get; set; }
    }
}
