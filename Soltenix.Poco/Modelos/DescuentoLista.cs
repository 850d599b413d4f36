/*
 * Lists a CodDescuento under its CodDescuentoPadre with Descripcion and an integer Porcentaje, so
 * fractional percentages can't be stored.
 */
using System.ComponentModel.DataAnnotations;

namespace Soltenix.Poco.Modelos
{
    public class DescuentoLista
    {        
        public string CodDescuentoPadre { get; set; }

        public string CodDescuento { get; set; }

        public string Descripcion { get; set; }

        public int Porcentaje { get; set; }
    }
}
