/*
 * Holds a named soda entry by Codigo with a required Activo flag and the Sodas rows that refer to
 * it, a set that starts empty.
 */
using System.Collections.Generic;

namespace Soltenix.Poco.Entity_Manager
{
    public partial class SodasDisponibles
    {
        public SodasDisponibles()
        {
            this.Sodas = new HashSet<Sodas>();
        }

        public string Codigo { get; set; }
        public string Nombre { get; set; }
        public bool Activo { get; set; }

        public virtual ICollection<Sodas> Sodas { get; set; }
    }
}
