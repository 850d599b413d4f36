/*
 * Plain holder of CodPresas, Nombre and a non-nullable Activo flag.
 */
namespace Soltenix.Poco.Modelos
{
    public class PresasDisponibleLista
    {
        public string CodPresas { get; set; }
        public string Nombre { get; set; }
        public bool Activo { get; set; }
    }
}
