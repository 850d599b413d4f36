/*
 * Send-result holder. Exitoso defaults to false, and Response and MensajeError stay null until
 * set.
 */
using Soltenix.Poco.Modelos.Sfe;

namespace Soltenix.Poco.Modelos
{
    public class ResultadoEnvioKraken
    {
        public bool Exitoso { get; set; }
        public FacturaKrakenResponseDto Response { get; set; }
        public string MensajeError { get; set; }
    }
}
