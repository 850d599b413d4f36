/*
 * Describes a staff group by code and description, with an optional active flag, and lists its
 * Personal records in a set the constructor creates empty.
 */
namespace Soltenix.Poco.Entity_Manager
{
    using System;
    using System.Collections.Generic;
    
    public partial class GrupoPersonal
    {
        public GrupoPersonal()
        {
            this.Personal = new HashSet<Personal>();
        }
    
        public string CodGrupoPersonal { get; set; }
        public string Descripcion { get; set; }
        public Nullable<bool> Activo { get; set; }
    
        public virtual ICollection<Personal> Personal { get; set; }
    }
}
