/*
 * Printer alias and physical printer name for an integer printer code.
 */
namespace Soltenix.Poco.Modelos.Impresoras
{
    public class ImpresoraSegunPuntoDeVentaDto
    {
        public int CodImpresora { get; set; }
        public string Alias { get; set; }
        public string ImpresoraFisica { get; set; }
    }
}
