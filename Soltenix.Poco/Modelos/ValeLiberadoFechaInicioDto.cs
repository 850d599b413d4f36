/*
 * Holds a released batch's number, client, reference, dates, description, remark, decimal Valor,
 * backing invoice and Dato; unlike ValeLiberadoDetalleValorDto it carries no single voucher code.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class ValeLiberadoFechaInicioDto
    {
        public int NumLiberado { get; set; }
        public string CodCliente { get; set; }
        public string CodReferencia { get; set; }
        public DateTime FechaInicio { get; set; }
        public DateTime FechaExpiracion { get; set; }
        public string Descripcion { get; set; }
        public string Observacion { get; set; }
        public decimal Valor { get; set; }
        public int FacturaRespaldo { get; set; }
        public string Dato { get; set; }
    }
}
