/*
 * Count inputs for one CodInsumo: a decimal Inicial and CantVentas plus five nullable movement
 * quantities; no totals are derived here.
 */
namespace Soltenix.Poco.Modelos
{
    public class ExistenciasConteoITSRCVDto
    {
        public string CodInsumo { get; set; }
        public decimal Inicial { get; set; }
        public decimal? CantIngreso { get; set; }
        public decimal? CantTraspaso { get; set; }
        public decimal? CantDesperdiciada { get; set; }
        public decimal? CantRefrigerio { get; set; }
        public decimal? CantControlCalidad { get; set; }
        public decimal CantVentas { get; set; }
    }
}
