/*
 * Maps a CodProducto string to an int CodHamburguesa with a Descripcion.
 */
using Soltenix.Poco.Entity_Manager;

namespace Soltenix.Poco.Modelos.Ventas
{
    public class ProductoHamburguesaDto 
    {
        public string CodProducto { get; set; }

        public int CodHamburguesa { get; set; }

        public string Descripcion { get; set; }
    }
}
