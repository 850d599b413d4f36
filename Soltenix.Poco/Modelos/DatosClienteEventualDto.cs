/*
 * Holds name, Nit, business name, Ci and an optional Fecha for an occasional client.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class DatosClienteEventualDto
    {
        public string Nombre { get; set; }
        public string Nit { get; set; }
        public string RazonSocial { get; set; }
        public DateTime? Fecha { get; set; }
        public string Ci { get; set; }
    }
}
