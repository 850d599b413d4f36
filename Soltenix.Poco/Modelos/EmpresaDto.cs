/*
 * Holds Nit, Nombre, Direccion, Telefono, a nullable Activo and FechaRegistro; a null Activo is
 * distinct from false.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class EmpresaDto
    {
        public string Nit { get; set; }
        public string Nombre { get; set; }
        public string Direccion { get; set; }
        public string Telefono { get; set; }
        public bool? Activo { get; set; }
        public DateTime FechaRegistro { get; set; }
    }
}
