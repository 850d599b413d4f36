/*
 * Holds a production type by code and description, with one set of MaterialUsoProduccion records
 * and one of MaterialUsoProduccionTemporal records. Both sets start empty, so new instances need
 * no null checks.
 */
using System.Collections.Generic;

namespace Soltenix.Poco.Entity_Manager
{
    public class TipoProduccion
    {
        public TipoProduccion()
        {
            this.MaterialUsoProduccion = new HashSet<MaterialUsoProduccion>();
            this.MaterialUsoProduccionTemporal = new HashSet<MaterialUsoProduccionTemporal>();
        }
    
        public string CodTipoProduccion { get; set; }
        public string Descripcion { get; set; }
    
        public virtual ICollection<MaterialUsoProduccion> MaterialUsoProduccion { get; set; }
        public virtual ICollection<MaterialUsoProduccionTemporal> MaterialUsoProduccionTemporal { get; set; }
    }
}
