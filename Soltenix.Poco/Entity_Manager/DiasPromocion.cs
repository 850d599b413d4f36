/*
 * Links a Promocion and a Dia and owns a set of HorasPromocion; IdPromocion, IdDia and EsActivo
 * are nullable, so a row can exist with either link unset.
 */
using System;
using System.Collections.Generic;

namespace Soltenix.Poco.Entity_Manager
{
    public class DiasPromocion
    {
        public DiasPromocion()
        {
            this.HorasPromocion = new HashSet<HorasPromocion>();
        }

        public int IdDiaPromocion { get;set; }
        public Nullable<int> IdPromocion { get;set; }
        public Nullable<int> IdDia { get;set; }
        public Nullable<bool> EsActivo { get;set; }

        public virtual Dia Dia { get;set; }
        public virtual Promocion Promocion { get;set; }
        public virtual ICollection<HorasPromocion> HorasPromocion { get;set; }
    }
}
