/*
 * Holds IdRegion and IdRegionPadre as strings with a NombreRegion.
 */
using System.ComponentModel.DataAnnotations;

namespace Soltenix.Poco.Modelos
{
    public  class RegionesLista
    {
        public string IdRegionPadre { get; set; }

        public string IdRegion { get; set; }

        public string NombreRegion { get; set; }
    }
}
