/*
 * Links a string product code to an integer CodHamburguesa.
 */
namespace Soltenix.Poco.Modelos.Arboles
{
    public class ProductosHamburguesaDto
    {
        public string CodProducto { get; set; }
        public int CodHamburguesa { get; set; }
    }
}
