/*
 * Every field here, including Cantidad and Fecha, is a string, so this type carries no numeric or
 * date typing and does no parsing.
 */
namespace Soltenix.Poco.Modelos
{
    public class ObtenerReconstruccionIngresosConteoDto
    {
        public string Codigo { get; set; }
        public string Articulo { get; set; }
        public string Unidad { get; set; }
        public string Cantidad { get; set; }
        public string Sucursal { get; set; }
        public string Fecha { get; set; }
        public string Usuario { get; set; }
        public string TipoIngreso { get; set; }
        public string Estado { get; set; }
    }
}
