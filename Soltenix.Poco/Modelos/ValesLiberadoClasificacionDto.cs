/*
 * Holds a batch's reference, type, client and number; FechaInicio and FechaExpiracion are strings,
 * so their format is set by whoever fills them.
 */
namespace Soltenix.Poco.Modelos
{
    public class ValesLiberadoClasificacionDto
    {
        public string CodReferencia { get; set; }
        public string CodTipoVale { get; set; }
        public string CodCliente { get; set; }
        public int NumLiberado { get; set; }
        public string FechaInicio { get; set; }
        public string FechaExpiracion { get; set; }
    }
}
