/*
 * One CodZona for a CodSucursal with Descripcion; Revisado, FechaHoraRegistro and Activo are
 * nullable, so unset values stay null.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class ZonasDto
    {
        public int CodZona { get; set; }
        public string Descripcion { get; set; }
        public string CodSucursal { get; set; }
        public bool? Revisado { get; set; }
        public DateTime? FechaHoraRegistro { get; set; }
        public bool? Activo { get; set; }
    }
}
