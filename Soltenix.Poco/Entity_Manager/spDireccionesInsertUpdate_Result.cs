/*
 * Same Success, Data and MensajeError shape as spClientesDeliveryInsertUpdate_Result, for the
 * direcciones call.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public partial class spDireccionesInsertUpdate_Result
    {
        public int Success { get; set; }
        public string Data { get; set; }
        public string MensajeError { get; set; }
    }
}
