/*
 * Plain holder with an int Id, SucursalId stored as a string rather than a number, CodProducto,
 * Proceso, Detalle, CodUsuario and a timestamp.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class LogAuditoriaDto
    {
        public int Id { get; set; }
        public string SucursalId { get; set; }
        public string CodProducto { get; set; }
        public string Proceso { get; set; }
        public string Detalle { get; set; }
        public string CodUsuario { get; set; }
        public System.DateTime FechaHoraRegistro { get; set; }
    }
}
