/*
 * Row keyed by an int id, with optional id fields backed by virtual navigation properties to
 * Promocion and TipoMontoPromocion.
 */
using System;
using System.Data.Entity.ModelConfiguration;

namespace Soltenix.Poco.Entity_Manager
{
    public class BeneficiosPromocion
    {
        public int IdBeneficioPromocion { get; set; }
        public Nullable<int> IdPromocion { get; set; }
        /// <summary>
        /// These are doubles, not decimals, so the amounts are held in binary floating point.
        /// </summary>
        public Nullable<double> Descuento { get; set; }
        public Nullable<int> IdTipoMontoPromocion { get; set; }
        public Nullable<double> MontoCompraPromocion { get; set; }
        public Nullable<bool> EsPorcentaje { get; set; }

        public virtual Promocion Promocion { get; set; }
        public virtual TipoMontoPromocion TipoMontoPromocion { get; set; }
    }
}
