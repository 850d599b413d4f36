/*
 * Records one contingency event for a branch: an event code, CodigoCufd and Cafc strings, start,
 * end, invoice-emission and registration dates, and a Cerrado flag.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class EventoContingenciaDto
    {
        public string CodSucursal { get; set; }
        public int EventoContingenciaId { get; set; }
        public int CodigoEvento { get; set; }
        public string CodigoCufd { get; set; }
        /// <summary>
        /// All four dates are non-nullable and read as DateTime.MinValue if never set.
        /// </summary>
        public DateTime FechaInicio { get; set; }
        public DateTime FechaFinal { get; set; }
        public DateTime FechaEmisionFactura { get; set; }
        public DateTime FechaRegistro { get; set; }
        public bool Cerrado { get; set; }
        public string Cafc { get; set; }
    }
}
