/*
 * Holds a voucher type's code, description and an Activo flag, with no logic.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Soltenix.Poco.Modelos
{
    public class TipoValeDto
    {
        public string CodTipoVale { get; set; }
        public string Descripcion { get; set; }
        public bool Activo { get; set; }
    }
}
