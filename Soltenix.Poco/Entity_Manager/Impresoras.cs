/*
 * Describes a printer by numeric code, alias and active flag, and holds the products and points of
 * sale assigned to it. The constructor starts both sets empty so assignments can be added to a
 * fresh instance.
 */
namespace Soltenix.Poco.Entity_Manager
{
    using System.Collections.Generic;
    
    public partial class Impresoras
    {
        public Impresoras()
        {
            this.ProductosImpresora = new HashSet<ProductosImpresora>();
            this.PuntoDeVentaImpresora = new HashSet<PuntoDeVentaImpresora>();
        }
    
        public int CodImpresora { get; set; }
        public string Alias { get; set; }
        public bool Activo { get; set; }
    
        public virtual ICollection<ProductosImpresora> ProductosImpresora { get; set; }
        public virtual ICollection<PuntoDeVentaImpresora> PuntoDeVentaImpresora { get; set; }
    }
}
