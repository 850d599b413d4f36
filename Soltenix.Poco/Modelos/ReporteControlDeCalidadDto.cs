/*
 * Every member, Fecha, Hora and Cantidad included, is a string, so values arrive already formatted
 * and are neither typed nor checked here.
 */
namespace Soltenix.Poco.Modelos
{
    public class ReporteControlDeCalidadDto
    {
        public string Nombre { get; set; }
        public string Fecha { get; set; }
        public string Hora { get; set; }
        public string Cantidad { get; set; }
        public string Articulo { get; set; }
        public string Sucursal { get; set; }
        public string Observaciones { get; set; }
    }
}
