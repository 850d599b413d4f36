/*
 * Holds one contingency record per branch: an id, a CodigoCafc string, validity and registration
 * dates, an active flag and two integers, Inicio and Final.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class ContingenciaDto
    {
        public string CodSucursal { get; set; }
        public int ContingenciaId { get; set; }
        public string CodigoCafc { get; set; }
        public DateTime FechaVigencia { get; set; }
        public DateTime FechaRegistro { get; set; }
        public bool Activo { get; set; }
        /// <summary>
        /// Inicio and Final are plain ints that read as 0 when unset.
        /// </summary>
        public int Inicio { get; set; }
        public int Final { get; set; }

    }
}
