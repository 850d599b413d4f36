/*
 * Holds control data for one voucher batch: reference, type, client, number, string dates, Anulado
 * and Facturado flags, backing invoice, user and ValePorValor. The dates are strings here, as in
 * ValesLiberadoClasificacionDto.
 */
namespace Soltenix.Poco.Modelos
{
    public class ValesLiberadosControlLotesDto
    {
        public string CodReferencia { get; set; }
        public string CodTipoVale { get; set; }
        public string CodCliente { get; set; }
        public int NumLiberado { get; set; }
        public string FechaInicio { get; set; }
        public string FechaExpiracion { get; set; }
        public bool Anulado { get; set; }
        public int NroFacturaRespaldo { get; set; }
        public bool Facturado { get; set; }
        public string CodUsuario { get; set; }
        public bool ValePorValor { get; set; }
    }
}
