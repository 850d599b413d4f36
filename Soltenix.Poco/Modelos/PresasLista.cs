/*
 * Same five string members, names and order as PresasDto; the class declares no logic.
 */
namespace Soltenix.Poco.Modelos
{
    public class PresasLista
    {
        public string CodPresas { get; set; }
        public string CodProducto { get; set; }
        public string Grafico { get; set; }
        public string Titulo { get; set; }
        public string CodProducto2 { get; set; }
    }
}
