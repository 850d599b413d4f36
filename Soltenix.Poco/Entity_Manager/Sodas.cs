/*
 * Follows the same shape as Presas: pairs a CodSodas value with two product codes and display
 * text, referring to SodasDisponibles and StockProducto.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public partial class Sodas
    {
        public string CodSodas { get; set; }
        public string CodProducto { get; set; }
        public string Grafico { get; set; }
        public string Titulo { get; set; }
        public string CodProducto2 { get; set; }

        public virtual SodasDisponibles SodasDisponibles { get; set; }
        public virtual StockProducto StockProducto { get; set; }
    }
}
