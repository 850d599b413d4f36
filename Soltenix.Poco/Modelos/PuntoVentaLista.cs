/*
 * Pairs a CodPuntoDeVenta with its CodPuntoVentaPadre and a Descripcion, all strings.
 */
using System.ComponentModel.DataAnnotations;

namespace Soltenix.Poco.Modelos
{
    public class PuntoVentaLista
    {
        public string CodPuntoVentaPadre { get; set; }

        public string CodPuntoDeVenta { get; set; }

        public string Descripcion { get; set; }
    }
}
