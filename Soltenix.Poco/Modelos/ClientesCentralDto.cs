/*
 * Holds a client's code, business name, Ci, Nit and an Activo flag, with no logic.
 */
namespace Soltenix.Poco.Modelos
{
    public class ClientesCentralDto
    {
        public string CodCliente { get; set; }
        public string RazonSocial { get; set; }
        public string Ci { get; set; }
        public string Nit { get; set; }
        public bool Activo { get; set; }
    }
}
