/*
 * Maps a CodProducto to an integer CodHamburguesa and holds the related Hamburguesas record.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public partial class ProductosHamburguesa
    {
        public string CodProducto { get; set; }
        public int CodHamburguesa { get; set; }

        public virtual Hamburguesas Hamburguesas { get; set; }
    }
}
