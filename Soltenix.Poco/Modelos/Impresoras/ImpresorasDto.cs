/*
 * Printer code, alias and non-nullable active flag.
 */
namespace Soltenix.Poco.Modelos.Impresoras
{
    public class ImpresorasDto
    {
        public int CodImpresora { get; set; }
        public string Alias { get; set; }
        public bool Activo { get; set; }
    }
}
