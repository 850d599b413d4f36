/*
 * Pairs a branch, an invoice id and a product code with a CodPresaSabor code and two integer
 * counts, Cantidad and CantidadPresas.
 */
namespace Soltenix.Poco.Modelos
{
    public class EstadisticaPresasSaboresDto
    {
        public string CodSucursal { get; set; }
        public int IdFactur { get; set; }
        public string CodProducto { get; set; }
        public string CodPresaSabor { get; set; }
        public int Cantidad { get; set; }
        public int CantidadPresas { get; set; }
    }
}
