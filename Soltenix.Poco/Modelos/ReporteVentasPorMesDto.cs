/*
 * Row per SUCURSAL and weekday with VENTAS, an int CANTIDAD and a TicketPromedio that is stored,
 * not derived here.
 */
namespace Soltenix.Poco.Modelos
{
    public class ReporteVentasPorMesDto
    {
        public string MES { get; set; }
        public string SUCURSAL { get; set; }
        public string dia_semana { get; set; }
        public int Numero_dia_Semana { get; set; }
        public decimal VENTAS { get; set; }
        public int CANTIDAD { get; set; }
        public decimal TicketPromedio { get; set; }
    }
}
