/*
 * Report line for one CodInsumo that adds Articulo, Unidad and Familia text to the daily stock
 * quantities.
 */
namespace Soltenix.Poco.Modelos
{
    public class ExistenciaDiariaReporteDto
    {
        public string CodInsumo { get; set; }
        public string Articulo { get; set; }
        public string Unidad { get; set; }
        public decimal Inicial { get; set; }
        /// <summary>
        /// Movement quantities and CantVerificada are nullable, so a blank cell stays null instead
        /// of 0.
        /// </summary>
        public decimal? CantIngreso { get; set; }
        public decimal? CantTraspaso { get; set; }
        public decimal? CantDesperdiciada { get; set; }
        public decimal? CantRefrigerio { get; set; }
        public decimal? CantControlCalidad { get; set; }
        public decimal InventarioFinal { get; set; }
        public decimal Uso { get; set; }
        public decimal Ventas { get; set; }
        public decimal Diferencia { get; set; }
        public decimal? CantVerificada { get; set; }
        /// <summary>
        /// Diferencia2 is a second, nullable difference stored beside Diferencia; nothing in this
        /// type derives either one.
        /// </summary>
        public decimal? Diferencia2 { get; set; }
        public string Observaciones { get; set; }
        public string Familia { get; set; }
    }
}
