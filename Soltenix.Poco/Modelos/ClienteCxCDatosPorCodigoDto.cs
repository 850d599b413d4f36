/*
 * Holds a client's names, tax and ID numbers, email and a nullable Saldo. NombreCompleto is its
 * own field and is not built here from Nombres, Paterno and Materno.
 */
namespace Soltenix.Poco.Modelos
{
    public class ClienteCxCDatosPorCodigoDto
    {
        public string CodCliente { get; set; }
        public string Nombres { get; set; }
        public string Paterno { get; set; }
        public string Materno { get; set; }
        public string Nit { get; set; }
        public string RazonSocial { get; set; }
        public string Ci { get; set; }
        public decimal? Saldo { get; set; }
        public string NombreCompleto { get; set; }
        public string Email { get; set; }
    }
}
