/*
 * Describes a region by a byte IdRegion, which allows at most 256 distinct ids, with a name and an
 * Activo flag. It owns the RegionPromocion, Servidores, Sucursales and UsuarioServidores rows that
 * refer to it.
 */
using System.Collections.Generic;

namespace Soltenix.Poco.Entity_Manager
{
    public partial class Regiones
    {
        public Regiones()
        {
            // All four sets start as empty HashSets, so related rows can be added at once without
            // a null check.
            this.RegionPromocion = new HashSet<RegionPromocion>();
            this.Servidores = new HashSet<Servidores>();
            this.Sucursales = new HashSet<Sucursales>();
            this.UsuarioServidores = new HashSet<UsuarioServidores>();
        }

        public byte IdRegion { get; set; }
        public string NombreRegion { get; set; }
        public bool Activo { get; set; }

        public virtual ICollection<RegionPromocion> RegionPromocion { get; set; }
        public virtual ICollection<Servidores> Servidores { get; set; }
        public virtual ICollection<Sucursales> Sucursales { get; set; }
        public virtual ICollection<UsuarioServidores> UsuarioServidores { get; set; }
    }
}
