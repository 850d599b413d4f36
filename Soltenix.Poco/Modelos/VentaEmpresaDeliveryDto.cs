/*
 * Ties an invoice at a branch to a customer and a payment method id, with a promotion amount and
 * an invoiced flag.
 */
namespace Soltenix.Poco.Modelos
{
    public class VentaEmpresaDeliveryDto
    {
        public string CodSucursal { get; set; }
        public int IdFactur { get; set; }
        public string CodCliente { get; set; }
        public int FormaPagoId { get; set; }
        public decimal MontoPromocion { get; set; }
        public bool Facturado { get; set; }
    }
}
