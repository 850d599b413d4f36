/*
 * Small request and response carriers. RequestDto pairs a string payload with an option number.
 * ResultadoDto returns an integer success code, a data string and an error message. The other two
 * types hold an invoice external id and a company id with its key.
 */
namespace Soltenix.Poco.Modelos
{
    public class StatusFacturaDto
    {
        public string externalId { get; set; }
    }
    public class TokenSqlDto
    {
        public string IdEmpresa { get; set; }
        public string LlaveAutorizacion { get; set; }
    }

    public class RequestDto
    {
        public string Data { get; set; }
        public int Opcion { get; set; }
        public string Sp { get; set; }
    }

    public class ResultadoDto
    {
        public int Success { get; set; }
        public string Data { get; set; }
        public string MensajeError { get; set; }
    }
}
