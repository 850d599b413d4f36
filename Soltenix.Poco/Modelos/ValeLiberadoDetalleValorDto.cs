/*
 * Holds a released voucher's batch, reference, type, code, dates, client, remark, decimal Valor,
 * backing invoice, long CodValeQr and a Dato string. Every value type is non-nullable, so an unset
 * number or date reads as its default, such as 0 or DateTime.MinValue.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class ValeLiberadoDetalleValorDto
    {
        public int NumLiberado { get; set; }
        public string CodReferencia { get; set; }
        public string CodTipoVale { get; set; }
        public int CodVale { get; set; }
        public string Descripcion { get; set; }
        public DateTime FechaInicio { get; set; }
        public DateTime FechaExpiracion { get; set; }
        public string CodCliente { get; set; }
        public string Observacion { get; set; }
        public decimal Valor { get; set; }
        public int FacturaRespaldo { get; set; }
        public long CodValeQr { get; set; }
        public string Dato { get; set; }
    }
}
