/*
 * Links one promotion to one branch through IdPromocion and CodSucursal, with navigation
 * references to both; IdPromocion may be null.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public class SucursalPromocion
    {
        public int IdSucursalPromocion { get; set; }
        public Nullable<int> IdPromocion { get; set; }
        public string CodSucursal { get; set; }
    
        public virtual Promocion Promocion { get; set; }
        public virtual Sucursales Sucursales { get; set; }
    }
}
