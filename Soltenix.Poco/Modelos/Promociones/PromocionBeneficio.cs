/*
 * Settings for one promotion benefit: which kind it is, how its discount and purchase amount
 * apply, and a specific discount.
 */
namespace Soltenix.Poco.Modelos.Promociones
{
    public class PromocionBeneficio
    {
        public bool EsPromocionDescuento { get; set; }
        /// <summary>
        /// The amounts are doubles, so decimal fractions such as 0.1 are stored only approximately.
        /// </summary>
        public double MontoDescuento { get; set; }
        public bool EsPorcentajeDescuento { get; set; }
        public bool EsPromocionMonto { get; set; }
        public double MontoCompra { get; set; }
        public bool EsMontoMayorQue { get; set; }
        public bool EsMontoMultiplo { get; set; }
        public bool EsMontoExacto { get; set; }
        public double MontoDescuentoEspecifico { get; set; }
        public bool EsPorcentajeEspecifico { get; set; }
    }
}
