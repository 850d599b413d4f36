/*
 * One flag per payment kind to which a promotion can apply: card, cash, cheques, receivables and
 * other.
 */
namespace Soltenix.Poco.Modelos.Promociones
{
    public class PromocionTipoPago
    {
        public bool Tarjeta { get; set; }
        public bool OtrosPagos { get; set; }
        public bool Efectivo { get; set; }
        public bool Cheques { get; set; }
        public bool CuentasPorCobrar { get; set; }
    }
}
