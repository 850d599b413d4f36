/*
 * Plain holder: Pass and PassJefeTurno are plain strings here, FechaExp is non-nullable while
 * FechaMod is nullable, and Activo and Bloqueado default to false.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class LoginDto
    {
        public string CodUsuario { get; set; }
        public string Pass { get; set; }
        public string Opciones { get; set; }
        public DateTime FechaExp { get; set; }
        public Nullable<DateTime> FechaMod { get; set; }
        public bool Activo { get; set; }
        public bool Bloqueado { get; set; }
        public string PassJefeTurno { get; set; }
    }
}
