/*
 * Tree row giving an integer CodHamburguesa under a string parent code, with a description.
 */
namespace Soltenix.Poco.Modelos.Arboles
{
    public class HamburguesasDto
    {
        public string CodHamburguesaPadre { get; set; }
        public int CodHamburguesa { get; set; }
        public string Descripcion { get; set; }
    }
}
