/*
 * Pairs a CodPresas value with two product codes and the display fields Grafico and Titulo, and
 * refers to its PresasDisponibles entry and its StockProducto.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public partial class Presas
    {
        public string CodPresas { get; set; }
        public string CodProducto { get; set; }
        public string Grafico { get; set; }
        public string Titulo { get; set; }
        public string CodProducto2 { get; set; }

        public virtual PresasDisponibles PresasDisponibles { get; set; }
        public virtual StockProducto StockProducto { get; set; }
    }
}
