/*
 * One payment entry for a delivery number: code, payment, currency, and Monto and MontoBs kept as
 * strings.
 */
namespace Soltenix.Poco.Modelos
{
    public class TipoPagoDeliveryDto
    {
        public string varCodigo { get; set; }
        public string Pago { get; set; }
        public string Moneda { get; set; }
        public string Monto { get; set; }
        public string MontoBs { get; set; }
        public int Delivery { get; set; }
    }
}
