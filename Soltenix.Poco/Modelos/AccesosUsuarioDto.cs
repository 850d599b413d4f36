/*
 * Plain data holder pairing CodUsuario and Proceso with four nullable flags and a non-nullable
 * Fecha, which reads as DateTime.MinValue until set.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class AccesosUsuarioDto
    {
        public string CodUsuario { get; set; }
        public string Proceso { get; set; }
        public Nullable<bool> Activo { get; set; }
        public Nullable<bool> Grabar { get; set; }
        public Nullable<bool> Modificar { get; set; }
        public Nullable<bool> Eliminar { get; set; }
        public DateTime Fecha { get; set; }
    }
}
