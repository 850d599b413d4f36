/*
 * Plain data carrier with four settable properties and no validation; unset strings stay null and
 * ints zero.
 */
namespace Soltenix.Poco.Modelos
{
    public class CajeroModificadoDto
    {
        public string Origen { get; set; }
        public int NroHabilitacionCajero { get; set; }
        public string NombreCajero { get; set; }
        public int CantidadModificada { get; set; }
    }
}
