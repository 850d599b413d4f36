/*
 * Row shape for spTipoPagosConsultas: an integer TipoPagoId and its Nombre.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public partial class spTipoPagosConsultas_Result
    {
        public int TipoPagoId { get; set; }
        public string Nombre { get; set; }
    }
}
