/*
 * Holds one summary row of a voucher report: date as a string, type, Inicial and Final ints,
 * client, branch, invoice, description, voucher, quantity, decimal price, text and region.
 * IdRegion is an int here but a byte in ValeLiberadoDto.
 */
namespace Soltenix.Poco.Modelos
{
    public class ValeLiberadoReporteResumenDto
    {
            public string Fecha { get; set; }
            public string TipoVale { get; set; }
            public int Inicial { get; set; }
            public int Final { get; set; }
            public string Cliente { get; set; }
            public string Sucursal { get; set; }
            public int Factura { get; set; }
            public string Descripcion { get; set; }
            public int Vale { get; set; }
            public int Cantidad { get; set; }
            public decimal Precio { get; set; }
            public string Texto { get; set; }
            public int IdRegion { get; set; }
    }
}
