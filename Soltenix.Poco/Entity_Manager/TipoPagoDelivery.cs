/*
 * Flat record with no navigation, in which Monto and MontoBs are strings, so the amounts need
 * parsing before any arithmetic.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public class TipoPagoDelivery
    {
        public string varCodigo { get; set; }
        public string Pago { get; set; }
        public string Moneda { get; set; }
        public string Monto { get; set; }
        public string MontoBs { get; set; }
        public int Delivery { get; set; }
    }
}
