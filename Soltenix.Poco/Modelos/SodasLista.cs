/*
 * Same five string members, names and order as SodasDto; the class declares no logic.
 */
namespace Soltenix.Poco.Modelos
{
    public class SodasLista
    {
        public string CodSodas { get; set; }
        public string CodProducto { get; set; }
        public string Grafico { get; set; }
        public string Titulo { get; set; }
        public string CodProducto2 { get; set; }
    }
}
