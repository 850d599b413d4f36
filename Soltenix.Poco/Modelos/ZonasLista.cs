/*
 * Uses int CodZona and CodZonaPadre, so an unset parent reads 0, not null.
 */
using System.ComponentModel.DataAnnotations;

namespace Soltenix.Poco.Modelos
{
    public  class ZonasLista
    {
        public int CodZonaPadre { get; set; }

        public int CodZona { get; set; }

        public string Descripcion { get; set; } 
    }
}
