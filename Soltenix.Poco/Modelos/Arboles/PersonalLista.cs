/*
 * Tree row: a user code under a parent code, with the Usuario name.
 */
namespace Soltenix.Poco.Modelos.Arboles
{
    public class PersonalLista
    {
        public string CodUsuarioPadre { get; set; }
        public string CodUsuario { get; set; }
        public string Usuario { get; set; }
    }
}
