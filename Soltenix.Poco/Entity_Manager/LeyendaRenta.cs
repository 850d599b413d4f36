/*
 * Stores a legend text under a code with an optional active flag, and lists the Dosificacion
 * records that refer to it in a set the constructor creates empty.
 */
namespace Soltenix.Poco.Entity_Manager
{
    using System;
    using System.Collections.Generic;
    
    public partial class LeyendaRenta
    {
        public LeyendaRenta()
        {
            this.Dosificacion = new HashSet<Dosificacion>();
        }
    
        public string CodLeyenda { get; set; }
        public string Leyenda { get; set; }
        public Nullable<bool> Activo { get; set; }
    
        public virtual ICollection<Dosificacion> Dosificacion { get; set; }
    }
}
