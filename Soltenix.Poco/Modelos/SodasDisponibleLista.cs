/*
 * Plain holder of Codigo, Nombre and a non-nullable Activo flag.
 */
namespace Soltenix.Poco.Modelos
{
    public class SodasDisponibleLista
    {
        public string Codigo { get; set; }
        public string Nombre { get; set; }
        public bool Activo { get; set; }
    }
}
