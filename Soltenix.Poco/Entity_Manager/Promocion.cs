/*
 * Describes a promotion by IdPromocion with a name, optional start and end dates and a nullable
 * Habilitado flag. It owns six child collections linking it to benefits, days, payment methods,
 * products, regions and sucursales.
 */
using System;
using System.Collections.Generic;

namespace Soltenix.Poco.Entity_Manager
{
    public partial class Promocion
    {
        public Promocion()
        {
            // All six sets start as empty HashSets, so code can enumerate them or call Add without
            // a null check right after construction.
            this.BeneficiosPromocion = new HashSet<BeneficiosPromocion>();
            this.DiasPromocion = new HashSet<DiasPromocion>();
            this.PromocionMetodosPago = new HashSet<PromocionMetodosPago>();
            this.PromocionProducto = new HashSet<PromocionProducto>();
            this.RegionPromocion = new HashSet<RegionPromocion>();
            this.SucursalPromocion = new HashSet<SucursalPromocion>();
        }

        public int IdPromocion { get; set; }
        public string NombrePromocion { get; set; }
        /// <summary>
        /// Both dates are nullable, so a promotion may lack a start, an end or both, and any
        /// date-range test has to handle null first.
        /// </summary>
        public Nullable<System.DateTime> FechaInicioPromocion { get; set; }
        public Nullable<System.DateTime> FechaFinPromocion { get; set; }
        public Nullable<bool> Habilitado { get; set; }

        public virtual ICollection<BeneficiosPromocion> BeneficiosPromocion { get; set; }
        public virtual ICollection<DiasPromocion> DiasPromocion { get; set; }
        public virtual ICollection<PromocionMetodosPago> PromocionMetodosPago { get; set; }
        public virtual ICollection<PromocionProducto> PromocionProducto { get; set; }
        public virtual ICollection<RegionPromocion> RegionPromocion { get; set; }
        public virtual ICollection<SucursalPromocion> SucursalPromocion { get; set; }
    }
}
