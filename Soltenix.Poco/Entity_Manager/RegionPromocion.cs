/*
 * Links a Promocion to a Regiones row through a nullable IdPromocion and a nullable byte IdRegion,
 * the same type as Regiones.IdRegion.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public partial class RegionPromocion
    {
        public int IdRegionPromocion { get; set; }
        public Nullable<int> IdPromocion { get; set; }
        public Nullable<byte> IdRegion { get; set; }

        public virtual Promocion Promocion { get; set; }
        public virtual Regiones Regiones { get; set; }
    }
}
