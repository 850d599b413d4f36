/*
 * Plain holder of five strings: CodSodas, two product codes, Grafico and Titulo; no logic.
 */
namespace Soltenix.Poco.Modelos
{
    public class SodasDto
    {
        public string CodSodas { get; set; }
        public string CodProducto { get; set; }
        public string Grafico { get; set; }
        public string Titulo { get; set; }
        public string CodProducto2 { get; set; }
    }
}
