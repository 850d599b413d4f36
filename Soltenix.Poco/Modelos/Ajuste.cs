/*
 * Two plain property bags: one carries a branch id, an invoice id and a new transaction type id,
 * the other an id and name pair.
 */
namespace Soltenix.Poco.Modelos
{
    public class AjusteTransaccionJsonDto
    {
        public string SucursalId { get; set; }
        public int FacturId { get; set; }
        public int NuevoTipoTranId { get; set; }
    }
    public class TipoTransaccionPagoDto
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
    }
}
