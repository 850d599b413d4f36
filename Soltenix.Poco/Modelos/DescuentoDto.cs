/*
 * Holds CodDescuento and Descripcion, an int Porcentaje and a bool Tipo that defaults to false.
 */
namespace Soltenix.Poco.Modelos
{
    public class DescuentoDto
    {
        public string CodDescuento { get; set; }
        public string Descripcion { get; set; }
        public int Porcentaje { get; set; }
        public bool Tipo { get; set; }
    }
}
