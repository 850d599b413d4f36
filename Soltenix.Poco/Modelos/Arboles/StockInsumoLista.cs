/*
 * Tree row: a CodInsumo under a parent code, with its article name.
 */
namespace Soltenix.Poco.Modelos.Arboles
{
    public class StockInsumoLista
    {
        public string CodInsumoPadre { get; set; }
        public string CodInsumo { get; set; }
        public string Articulo { get; set; }
    }
}
