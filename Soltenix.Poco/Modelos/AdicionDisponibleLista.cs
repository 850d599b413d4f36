/*
 * Plain holder of CodAdicion, Nombre and a non-nullable Activo flag.
 */
namespace Soltenix.Poco.Modelos
{
    public class AdicionDisponibleLista
    {
        public string CodAdicion { get; set; }
        public string Nombre { get; set; }
        public bool Activo { get; set; }
    }
}
