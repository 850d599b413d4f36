/*
 * Pairs a CodUnidad with its CodUnidadPadre and a DescripcionUnidad, all strings.
 */
using System.ComponentModel.DataAnnotations;

namespace Soltenix.Poco.Modelos
{
    public class UnidadLista
    {
        public string CodUnidadPadre { get; set; }

        public string CodUnidad { get; set; }

        public string DescripcionUnidad { get; set; }

    }
}
