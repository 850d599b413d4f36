/*
 * Same eight members, types and order as LoginDto; FechaMod is the only nullable member, and the
 * class declares no logic.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class LoginLista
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
