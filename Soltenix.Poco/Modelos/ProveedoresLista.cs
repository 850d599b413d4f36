/*
 * Pairs a CodProveedor with its CodProveedorPadre and NombreProveedor, all strings.
 */
using System.ComponentModel.DataAnnotations;

namespace Soltenix.Poco.Modelos
{
    public class ProveedoresLista
    {
        public string CodProveedorPadre { get; set; }

        public string CodProveedor { get; set; }

        public string NombreProveedor { get; set; }       
    }
}
