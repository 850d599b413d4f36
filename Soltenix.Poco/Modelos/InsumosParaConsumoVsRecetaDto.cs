/*
 * Plain holder in which Saldo_Actual is a decimal but Cantidad_Controlada is a string, so any
 * arithmetic on the latter needs parsing first.
 */
namespace Soltenix.Poco.Modelos
{
    public class InsumosParaConsumoVsRecetaDto
    {
        public string Codigo_SAP { get; set; }
        public string Articulo { get; set; }
        public string DescripcionUnidad { get; set; }
        public decimal Saldo_Actual { get; set; }
        public string Cantidad_Controlada { get; set; }
        public string CodInsumo { get; set; }
    }
}
