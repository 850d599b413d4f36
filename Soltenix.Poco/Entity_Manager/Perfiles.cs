/*
 * Defines a profile by numeric code, name and creation date, and holds its access entries in a set
 * the constructor starts empty.
 */
namespace Soltenix.Poco.Entity_Manager
{
    using System;
    using System.Collections.Generic;
    
    public partial class Perfiles
    {
        public Perfiles()
        {
            this.PerfilesAccesos = new HashSet<PerfilesAccesos>();
        }
    
        public int CodPerfil { get; set; }
        public string Nombre { get; set; }
        public System.DateTime FechaCrea { get; set; }

        public virtual ICollection<PerfilesAccesos> PerfilesAccesos { get; set; }
    }
}
