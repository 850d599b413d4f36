/*
 * Holds one audit entry for a voucher cancellation: branch, user, voucher and reference codes,
 * batch number, voucher type, and Operacion and Proceso as free strings.
 */
namespace Soltenix.Poco.Modelos
{
    public class LogAnulacionAuditoriaDto
    {
        public string SucursalId { get; set; }
        public string CodUsuario { get; set; }
        public string CodVale { get; set; }
        public string CodReferencia { get; set; }
        public int NumLiberado { get; set; }
        public string TipoVale { get; set; }
        public string Operacion { get; set; }
        public string Proceso { get; set; }
    }
}
