/*
 * Plain holder of CodSucursal, an int NumRefrigerio, CodProducto, an int Cantidad and
 * CodusuarioRefrigerio.
 */
namespace Soltenix.Poco.Modelos
{
    public class RefrigeriosDetalleDto
    {
        public string CodSucursal { get; set; }
        public int NumRefrigerio { get; set; }
        public string CodProducto { get; set; }
        public int Cantidad { get; set; }

        public string CodusuarioRefrigerio { get; set; }

    }
}
