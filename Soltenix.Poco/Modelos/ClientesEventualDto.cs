/*
 * Holds an occasional client's identity, name, email and optional Fecha. NitValido and EsNit are
 * independent bools set by the caller; nothing here checks Nit against them.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class ClientesEventualDto
    {
        public string Ci { get; set; }
        public string Nit { get; set; }
        public string CodCliente { get; set; }
        public string Nombre { get; set; }
        public string RazonSocial { get; set; }
        public DateTime? Fecha { get; set; }
        public string Email { get; set; }
        public bool NitValido { get; set; }
        public bool EsNit { get; set; }

    }
}
