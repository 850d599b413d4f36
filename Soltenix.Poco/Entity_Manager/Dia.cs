/*
 * Holds an id and description with the DiasPromocion rows that reference it; that collection
 * starts as an empty set.
 */
using System.Collections.Generic;

namespace Soltenix.Poco.Entity_Manager
{
    public class Dia
    {
        public Dia()
        {
            this.DiasPromocion = new HashSet<DiasPromocion>();
        }

        public int IdDia { get;set; }
        public string Descripcion { get;set; }

        public virtual ICollection<DiasPromocion> DiasPromocion { get;set; }
    }
}
