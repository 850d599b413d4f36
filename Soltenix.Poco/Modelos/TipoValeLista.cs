/*
 * Links a voucher type to its parent type code, with a description.
 */
namespace Soltenix.Poco.Modelos
{
    public class TipoValeLista
    {
        public string CodTipoValePadre { get; set; }
        public string CodTipoVale { get; set; }
        public string Descripcion { get; set; }
    }
}
