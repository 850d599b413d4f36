/*
 * Names a burger by integer code and description and holds its ProductosHamburguesa links in a set
 * the constructor starts empty.
 */
namespace Soltenix.Poco.Entity_Manager
{
    using System.Collections.Generic;
    
    public partial class Hamburguesas
    {
        public Hamburguesas()
        {
            this.ProductosHamburguesa = new HashSet<ProductosHamburguesa>();
        }
    
        public int CodHamburguesa { get; set; }
        public string Descripcion { get; set; }
    
        public virtual ICollection<ProductosHamburguesa> ProductosHamburguesa { get; set; }
    }
}
