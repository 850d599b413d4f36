/*
 * Snapshot of one NumAutorizacion with Inicio, Actual and Final counters, FechaExpiracion, Llave,
 * Sfc, CodSucursal, and CodLeyenda together with its Leyenda text.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class DosificacionActivaDto
    {
        public string NumAutorizacion { get; set; }
        public int Actual { get; set; }
        /// <summary>
        /// Final is nullable, so the upper counter may be absent while Inicio and Actual always
        /// hold a number.
        /// </summary>
        public int? Final { get; set; }
        public DateTime FechaExpiracion { get; set; }
        public string CodLeyenda { get; set; }
        public string Llave { get; set; }
        public string Sfc { get; set; }
        public string CodSucursal { get; set; }
        public string Leyenda { get; set; }
        public int Inicio { get; set; }
    }
}
