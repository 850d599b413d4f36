/*
 * Four StockProducto references sit beside only two code properties, CodProducto and CodProducto2,
 * and nothing here says which reference each code feeds.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public class Extras
    {
        public string CodExtra { get;set; }
        public string CodProducto { get;set; }
        public string Grafico { get;set; }
        public string Titulo { get;set; }
        public string CodProducto2 { get;set; }

        public virtual StockProducto StockProducto { get;set; }
        public virtual StockProducto StockProducto1 { get;set; }
        public virtual StockProducto StockProducto2 { get;set; }
        public virtual StockProducto StockProducto3 { get;set; }
    }
}
