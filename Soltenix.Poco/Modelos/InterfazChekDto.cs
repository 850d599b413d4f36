/*
 * Carries two strings and one timestamp, with no logic of its own.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class InterfazChekDto
    {
        public string FechaVenta { get; set; }
        public string CodUsuario { get; set; }
        public DateTime FechaRegistro { get; set; }
    }
}
