/*
 * Links an invoice at a branch to a customer and an online payment method id.
 */
namespace Soltenix.Poco.Modelos
{
    public class VentaFormaPagoOnlineDto
    {
        public string CodSucursal { get; set; }
        public int IdFactur { get; set; }
        public string CodCliente { get; set; }
        public int FormaPagoOnlineId { get; set; }
    }
}
