/*
 * Links a point of sale name to an integer printer code and physical printer.
 */
namespace Soltenix.Poco.Modelos.Impresoras
{
    public class PuntoDeVentaImpresoraDto
    {

        public string PuntoDeVenta { get; set; }

        public int CodImpresora { get; set; }

        public string ImpresoraFisica { get; set; }

    }
}
