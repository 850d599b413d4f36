/*
 * Carries data for moving a refrigerio record from one user to another. The first type is a record
 * as it stands, with its current user. The second is a report row of a completed move, keeping the
 * original user, the new user, the acting user, the timestamp and the stated reason.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class RefrigerioParaReAsignacionDto
    {
        public int NumRefrigerio { get; set; }
        public string CodSucursal { get; set; }
        public string CodProducto { get; set; }
        public string Articulo { get; set; }
        public int Cantidad { get; set; }
        public string CodUsuarioRefrigerio { get; set; }
        public string NomUsuarioOriginal { get; set; }
        public DateTime FechaHoraRegistro { get; set; }
    }

    public class ReporteReAsignacionDto
    {
        public int IdReAsignacion { get; set; }
        public string CodSucursal { get; set; }
        public int NumRefrigerio { get; set; }
        public string Articulo { get; set; }
        public int Cantidad { get; set; }
        /// <summary>
        /// The original and new user each appear as a code plus a name, so a row can be displayed
        /// without a further lookup.
        /// </summary>
        public string CodUsuarioRefrigerioOriginal { get; set; }
        public string NomUsuarioOriginal { get; set; }
        public string CodUsuarioRefrigerioNuevo { get; set; }
        public string NomUsuarioNuevo { get; set; }
        public string CodUsuarioAccion { get; set; }
        public DateTime FechaHoraReAsignacion { get; set; }
        public string Motivo { get; set; }
    }
}
