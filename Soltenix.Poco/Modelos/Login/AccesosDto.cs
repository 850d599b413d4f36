/*
 * Holds the same scalar fields, with the same types, as the Accesos row type, but without its
 * Arbol and Personal navigation properties. This lets access data be passed without loading the
 * linked rows.
 */
using System;

namespace Soltenix.Poco.Modelos.Login
{
    public class AccesosDto {

        public string CodUsuario { get; set; }
        public string Proceso { get; set; }
        public bool? Activo { get; set; }
        public bool? Grabar { get; set; }
        public bool? Modificar { get; set; }
        public bool? Eliminar { get; set; }
        public DateTime Fecha { get; set; }
        public bool Sucursal { get; set; }
        public int? CodPerfil { get; set; }
        
    }
}
