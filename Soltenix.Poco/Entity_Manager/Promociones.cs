/*
 * Describes a promo by string IdPromo with required dates, a decimal Monto, an Activo flag, a
 * CuponActual counter and its CuponPromo and CuponPromoTemp sets.
 */
using System;
using System.Collections.Generic;

namespace Soltenix.Poco.Entity_Manager
{
    public partial class Promociones
    {
        public Promociones()
        {
            this.CuponPromo = new HashSet<CuponPromo>();
            this.CuponPromoTemp = new HashSet<CuponPromoTemp>();
        }

        public string IdPromo { get; set; }
        public string NombrePromo { get; set; }
        /// <summary>
        /// FechaIni and FechaFin are non-nullable, so an unset value is DateTime.MinValue rather
        /// than null.
        /// </summary>
        public System.DateTime FechaIni { get; set; }
        public System.DateTime FechaFin { get; set; }
        public decimal Monto { get; set; }
        public bool Activo { get; set; }
        public int CuponActual { get; set; }

        public virtual ICollection<CuponPromo> CuponPromo { get; set; }
        public virtual ICollection<CuponPromoTemp> CuponPromoTemp { get; set; }
    }
}
