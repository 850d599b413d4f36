/*
 * Plain data holder with no logic: Nombre, Acceso and CodAcceso strings plus four nullable flags,
 * each of which may be null, true or false.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class AccesosDePerfilDto
    {
        public string Nombre { get; set; }
        public Nullable<bool> Activo { get; set; }
        public Nullable<bool> Grabar { get; set; }
        public Nullable<bool> Modificar { get; set; }
        public Nullable<bool> Eliminar { get; set; }
        public string Acceso { get; set; }
        public string CodAcceso { get; set; }
    }
}
