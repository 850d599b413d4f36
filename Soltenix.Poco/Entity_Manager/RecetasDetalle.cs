/*
 * Holds one line of a receta: a decimal Cantidad pairing a CodProducto with a CodInsumo, plus
 * CodUsuario and references to both records.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public partial class RecetasDetalle
    {
        public string CodProducto { get; set; }
        public string CodInsumo { get; set; }
        public decimal Cantidad { get; set; }
        public string CodUsuario { get; set; }

        public virtual StockInsumo StockInsumo { get; set; }
        public virtual StockProducto StockProducto { get; set; }
    }
}
