/*
 * Pairs an int NroHabilitacionCajero with a NombreCompleto string, with no logic.
 */
namespace Soltenix.Poco.Modelos
{
    public class CajeroHabilitadoDto
    {
        public int NroHabilitacionCajero { get; set; }
        public string NombreCompleto { get; set; }
    }
}
