/*
 * Ties an online payment Monto to an invoice through IdFactur and CodSucursal, with CodDelivery,
 * Delivery, TipoPagoId and PortalId.
 */
namespace Soltenix.Poco.Modelos
{
    public class TipoPagosOnlineDto
    {
        public string CodDelivery { get; set; }
        public int Delivery { get; set; }
        public int TipoPagoId { get; set; }
        public decimal Monto { get; set; }
        public int PortalId { get; set; }
        public int IdFactur { get; set; }
        public string CodSucursal { get; set; }
    }
}
