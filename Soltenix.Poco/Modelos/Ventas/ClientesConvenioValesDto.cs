/*
 * Links a CodCliente to a Nit, with an Activo bool that defaults to false.
 */
namespace Soltenix.Poco.Modelos.Ventas
{
    public class ClientesConvenioValesDto
    {
        public string CodCliente { get; set; }
        public string Nit { get; set; }
        public bool Activo { get; set; }
    }
}
