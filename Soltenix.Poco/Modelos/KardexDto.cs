/*
 * Plain holder whose INGRESO, SALIDA and SALDO are nullable decimals, so each can be null rather
 * than zero; NUMERO is a non-nullable int.
 */
namespace Soltenix.Poco.Modelos
{
    public class KardexDto
    {
        public int NUMERO { get; set; }
        public string TIPO { get; set; }
        public string COD_MOTIVO { get; set; }
        public string DESCRIPCION { get; set; }
        public decimal? INGRESO { get; set; }
        public decimal? SALIDA { get; set; }
        public decimal? SALDO { get; set; }
        public string COD_SAP { get; set; }
    }
}
