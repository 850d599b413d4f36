/*
 * Carries an index, two flags and three times kept as strings, so any parsing or comparison of the
 * times is left to the caller.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public class TiemposPostPago
    {
        public string Indice { get; set; }
        public bool Flag { get; set; }
        public string HoraAlarma { get; set; }
        public string HoraEntrega { get; set; }
        public string HoraAntesEntrega { get; set; }
        public bool Boton { get; set; }
    }
}
