/*
 * All-string row, CANTIDAD and FECHA_HORA_INGRESO included. It mostly matches
 * ReporteIngresoSucursalDatosDto but adds Codigo_SAP and Sucursal, lacks Referencia, and spells
 * several names in upper case.
 */
namespace Soltenix.Poco.Modelos
{
    public class ReporteIngresosCentralDatosDto
    {
        public string COD_INSUMO_PADRE { get; set; }
        public string FAMILIA { get; set; }
        public string Codigo_SAP { get; set; }
        public string Articulo { get; set; }
        public string Factura { get; set; }
        public string UNIDAD { get; set; }
        public string CANTIDAD { get; set; }
        public string FECHA_HORA_INGRESO { get; set; }
        public string Usuario { get; set; }
        public string MOTIVO { get; set; }
        public string Sucursal { get; set; }
    }
}
