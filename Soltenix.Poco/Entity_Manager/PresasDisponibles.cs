/*
 * Holds a named CodPresas entry with a required Activo flag and the Presas rows that refer to it,
 * a set that starts empty.
 */
using System.Collections.Generic;

namespace Soltenix.Poco.Entity_Manager
{
    public partial class PresasDisponibles
    {
        public PresasDisponibles()
        {
            this.Presas = new HashSet<Presas>();
        }

        public string CodPresas { get; set; }
        public string Nombre { get; set; }
        public bool Activo { get; set; }

        public virtual ICollection<Presas> Presas { get; set; }
    }
}
