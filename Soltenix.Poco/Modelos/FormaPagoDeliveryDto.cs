/*
 * Pairs a delivery code and number with payment text, a payment type id, a deferred-payment flag,
 * a name, a discount code and a Transporte value.
 */
namespace Soltenix.Poco.Modelos
{
    public class FormaPagoDeliveryDto
    {
        public string CodDelivery { get; set; }
        public int Delivery { get; set; }
        public string Pago { get; set; }
        public int TipoPagoId { get; set; }
        public bool PagoDiferido { get; set; }
        public string Nombre { get; set; }
        public string CodDescuento { get; set; }
        public string Transporte { get; set; }
    }
}
