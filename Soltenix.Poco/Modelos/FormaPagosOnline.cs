/*
 * Two shapes for online payment methods: one tied to a customer through CodCliente with an int id,
 * the other identified only by a string Codigo.
 */
namespace Soltenix.Poco.Modelos
{
    public class FormaPagosOnlineDto
    {
        public string CodCliente { get; set; }
        public int FormaPagoOnlineId { get; set; }
        public string Nombre { get; set; }
        public bool Activo { get; set; }
    }

    public class ListaFormaPagoOnilineDto
    {
        public string Codigo { get; set; }
        public string Nombre { get; set; }
        public bool Activo { get; set; }
    }
}
