/*
 * Same five string members, names and order as ExtraLista; this class declares no logic of its
 * own.
 */
namespace Soltenix.Poco.Modelos
{
    public class ExtrasDto
    {
        public string CodExtra { get; set; }
        public string CodProducto { get; set; }
        public string Grafico { get; set; }
        public string Titulo { get; set; }
        public string CodProducto2 { get; set; }
    }
}
