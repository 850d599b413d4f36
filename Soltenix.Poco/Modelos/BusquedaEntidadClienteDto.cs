/*
 * Five settable strings for one client search row: Codigo, Nombre, Nit, RazonSocial and Ci, all
 * null until assigned.
 */
using System.ComponentModel.DataAnnotations;

namespace Soltenix.Poco.Modelos
{
    public class BusquedaEntidadClienteDto
    {
        public string Codigo { get; set; }
        public string Nombre { get; set; }
        public string Nit { get; set; }
        public string RazonSocial { get; set; }
        public string Ci { get; set; }
    }
}
