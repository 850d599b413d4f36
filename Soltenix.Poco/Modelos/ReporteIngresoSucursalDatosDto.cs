/*
 * Every member is a string, Cantidad and Fecha_Hora_Ingreso included, so amounts and dates come
 * preformatted and need parsing before any sorting or arithmetic.
 */
namespace Soltenix.Poco.Modelos
{
    public class ReporteIngresoSucursalDatosDto
    {
        public string COD_INSUMO_PADRE { get; set; }
        public string FAMILIA { get; set; }
        public string Articulo { get; set; }
        public string Factura { get; set; }
        public string Unidad { get; set; }
        public string Cantidad { get; set; }
        public string Fecha_Hora_Ingreso { get; set; }        
        public string Usuario { get; set; }
        public string Motivo { get; set; }
        public string Referencia { get; set; }
    }
}
