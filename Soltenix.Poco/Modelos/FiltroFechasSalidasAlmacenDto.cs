/*
 * Holds Fecha as a string rather than a DateTime, with an int NroIngresoSalida.
 */
namespace Soltenix.Poco.Modelos
{
    public class FiltroFechasSalidasAlmacenDto
    {
        public string Fecha { get; set; }
        public int NroIngresoSalida { get; set; }
    }
}
