/*
 * Defines a promotion time window for an optional day, with start and end times kept as strings
 * and a nullable whole-day flag.
 */
namespace Soltenix.Poco.Entity_Manager
{
    using System;
    
    public partial class HorasPromocion
    {
        public int IdHoraPromo { get; set; }
        public Nullable<int> IdDia { get; set; }
        public string HoraInicio { get; set; }
        public string HoraFin { get; set; }
        public Nullable<bool> TodoElDia { get; set; }

        public virtual DiasPromocion DiasPromocion { get; set; }
    }
}
