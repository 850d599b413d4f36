/*
 * Short client listing row carrying CodClientePadre alongside CodCliente, Nombres, Paterno and
 * RazonSocial.
 */
namespace Soltenix.Poco.Modelos.Ventas
{
    public class ClientesCuentasPorCobrarLista
    {
        public string CodClientePadre { get; set; }
        public string CodCliente { get; set; }
        public string Nombres { get; set; }
        public string Paterno { get; set; }
        public string RazonSocial { get; set; }
    }
}
