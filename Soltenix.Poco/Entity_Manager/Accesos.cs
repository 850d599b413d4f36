/*
 * Row type linking a user code and a process key to nullable Activo, Grabar, Modificar and
 * Eliminar flags, a date, a Sucursal switch and an optional profile code. The virtual Arbol and
 * Personal properties can be overridden by a derived type.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public partial class Accesos 
    {
        public string CodUsuario { get; set; }
        public string Proceso { get; set; }
        /// <summary>
        /// These flags are nullable, so null is a third state and readers must decide how to treat
        /// it.
        /// </summary>
        public Nullable<bool> Activo { get; set; }
        public Nullable<bool> Grabar { get; set; }
        public Nullable<bool> Modificar { get; set; }
        public Nullable<bool> Eliminar { get; set; }
        public System.DateTime Fecha { get; set; }
        public bool Sucursal { get; set; }
        public Nullable<int> CodPerfil { get; set; }
    
        public virtual Arbol Arbol { get; set; }
        public virtual Personal Personal { get; set; }
    }
}
