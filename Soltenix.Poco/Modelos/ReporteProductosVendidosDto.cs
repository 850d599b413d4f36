/*
 * Wide row with DESCRIPCION and ARTICULO followed by fixed columns SUC_00 through SUC_20,
 * twenty-one in all. The column set is fixed at compile time, so a further column needs a new
 * property.
 */
namespace Soltenix.Poco.Modelos
{
    public class ReporteProductosVendidosDto
    {
        public string DESCRIPCION { get; set; }
        public string ARTICULO { get; set; }
        /// <summary>
        /// Each SUC_ value is decimal?, so an absent value stays null instead of 0. When summing
        /// across columns, the lifted + gives null if any operand is null, so each term needs ?? 0.
        /// </summary>
        public decimal? SUC_00 { get; set; }
        public decimal? SUC_01 { get; set; }
        public decimal? SUC_02 { get; set; }
        public decimal? SUC_03 { get; set; }
        public decimal? SUC_04 { get; set; }
        public decimal? SUC_05 { get; set; }
        public decimal? SUC_06 { get; set; }
        public decimal? SUC_07 { get; set; }
        public decimal? SUC_08 { get; set; }
        public decimal? SUC_09 { get; set; }
        public decimal? SUC_10 { get; set; }
        public decimal? SUC_11 { get; set; }

        public decimal? SUC_12 { get; set; }
        public decimal? SUC_13 { get; set; }
        public decimal? SUC_14 { get; set; }
        public decimal? SUC_15 { get; set; }
        public decimal? SUC_16 { get; set; }
        public decimal? SUC_17 { get; set; }
        public decimal? SUC_18 { get; set; }
        public decimal? SUC_19 { get; set; }
        public decimal? SUC_20 { get; set; }
    }
}
