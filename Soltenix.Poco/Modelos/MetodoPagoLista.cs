/*
 * Pairs a CodMetodoPago with its CodMetodoPagoPadre and a Descripcion, all strings.
 */
using System.ComponentModel.DataAnnotations;

namespace Soltenix.Poco.Modelos
{
    public class MetodoPagoLista
    {
        public string CodMetodoPagoPadre { get; set; }

        public string CodMetodoPago { get; set; }

        public string Descripcion { get; set; }
    }
}
