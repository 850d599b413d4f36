/*
 * Input record with its own code and a parent code, article name and CodSap. It has two unit codes
 * with their display names, a provider code, a nullable Equivalencia and a nullable active flag.
 */
namespace Soltenix.Poco.Modelos.Arboles
{
    public class StockInsumoDto
    {
        public string CodInsumo { get; set; }
        public string CodInsumoPadre { get; set; }
        public string Articulo { get; set; }
        public bool? Activo { get; set; }
        /// <summary>
        /// Nullable decimal, so callers must handle null before using it in arithmetic.
        /// </summary>
        public decimal? Equivalencia { get; set; }
        public string CodUnidad { get; set; }
        public string CodUnidad2 { get; set; }
        public string CodSap { get; set; }
        public string CodProveedor { get; set; }
        public string Unidad { get; set; }
        public string Unidad2 { get; set; }
    }
}
