/*
 * Carries a status string with an invoice number and a portal id.
 */
namespace Soltenix.Poco.Modelos
{
    public class DatosPostPortalWebDto
    {
        public string Estado { get; set; }
        public int Factura { get; set; }
        public int PortalId { get; set; }
    }
}
