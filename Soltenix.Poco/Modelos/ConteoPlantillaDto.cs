/*
 * One CodPlantilla count for a CodSucursal and Fecha, with a plain Confirmado flag; the
 * confirmation and registration timestamps are nullable, so unset ones stay null.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class ConteoPlantillaDto
    {
        public string CodSucursal { get; set; }
        public DateTime Fecha { get; set; }
        public string CodPlantilla { get; set; }
        public bool Confirmado { get; set; }
        public DateTime? FechaHoraConfirmacion { get; set; }
        public string CodUsuario { get; set; }
        public DateTime? FechaHoraRegistro { get; set; }
    }
}
