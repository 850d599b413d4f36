/*
 * Transfer row whose fields, including Cantidad, Fecha and both sucursal and usuario sides (Sale
 * and Recibe), are all strings, with no parsing or typing.
 */
namespace Soltenix.Poco.Modelos
{
    public class ObtenerReconstruccionTransferenciasSucursalConteoDto
    {
        public string Codigo { get; set; }
        public string Articulo { get; set; }
        public string Unidad { get; set; }
        public string Cantidad { get; set; }
        public string SucSale { get; set; }
        public string SucRecibe { get; set; }
        public string Fecha { get; set; }
        public string UsuarioSale { get; set; }
        public string UsuarioRecibe { get; set; }
    }
}
