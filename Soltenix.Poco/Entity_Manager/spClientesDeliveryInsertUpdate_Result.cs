/*
 * Result shape with an int Success value, a Data string and a MensajeError text.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public partial class spClientesDeliveryInsertUpdate_Result
    {
        public int Success { get; set; }
        public string Data { get; set; }
        public string MensajeError { get; set; }
    }
}
