/*
 * Holds one request and response exchange for a branch and invoice id, with the URL, a received
 * flag and every timestamp stored as a string rather than DateTime.
 */
namespace Soltenix.Poco.Modelos
{
    public class LogKrakenDto
    {
        public string CodSucursal { get; set; }
        public string FacturaId { get; set; }
        public string FechaHoraRegistro { get; set; }
        public string Response { get; set; }
        public string FechaHoraRecepcion { get; set; }
        public bool Recepcionado { get; set; }
        public string Request { get; set; }
        public string Url { get; set; }
    }
}
