/*
 * Pairs a CodSucursal with its CodSucursalPadre and NombreSucursal, all strings.
 */
using System.ComponentModel.DataAnnotations;

namespace Soltenix.Poco.Modelos
{
    public class SucursalLista
    {
        public string CodSucursalPadre { get; set; }

        public string CodSucursal { get; set; }

        public string NombreSucursal { get; set; }
    }
}
