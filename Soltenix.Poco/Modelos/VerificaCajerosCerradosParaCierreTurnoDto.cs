/*
 * Pairs a CodUsuarioCajero with a FechaHora timestamp and a Turno bool.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class VerificaCajerosCerradosParaCierreTurnoDto
    {
        public string CodUsuarioCajero { get; set; }
        public DateTime FechaHora { get; set; }
        public bool Turno { get; set; }
    }
}
