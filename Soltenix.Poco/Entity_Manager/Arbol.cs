/*
 * Row type for one tree node. It holds PadreBar, HijoBar, Padre and Hijo keys, display names,
 * event and detail text, nullable Grabar, Modificar and Eliminar flags, and Central and Sucursal
 * switches. It owns the Accesos and PerfilesAccesos rows that point back to it.
 */
using System;
using System.Collections.Generic;

namespace Soltenix.Poco.Entity_Manager
{
    public partial class Arbol 
    {
        /// <summary>
        /// Both collections start as empty HashSets, so code can add to them at once without a null
        /// check.
        /// </summary>
        public Arbol()
        {
            // Being a HashSet, adding an Accesos object that is already present leaves the
            // collection unchanged.
            this.Accesos = new HashSet<Accesos>();
            this.PerfilesAccesos = new HashSet<PerfilesAccesos>();
        }
        public string PadreBar { get; set; }
        public string HijoBar { get; set; }
        public string Hijo { get; set; }
        public string Padre { get; set; }
        public string NombreBar { get; set; }
        public string Nombre { get; set; }
        public string Evento { get; set; }
        public string Detalle { get; set; }
        public Nullable<bool> Grabar { get; set; }
        public Nullable<bool> Modificar { get; set; }
        public Nullable<bool> Eliminar { get; set; }
        /// <summary>
        /// Plain bools, unlike the nullable permission flags above, so these always read true or
        /// false.
        /// </summary>
        public bool Central { get; set; }
        public bool Sucursal { get; set; }


        public virtual ICollection<Accesos> Accesos { get; set; }
        public virtual ICollection<PerfilesAccesos> PerfilesAccesos { get; set; }
    }
}
