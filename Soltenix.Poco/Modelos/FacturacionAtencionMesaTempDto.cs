/*
 * Links an invoice id, date and product to a table number and client name for a branch and user;
 * NroMesa is short, as in AsignacionAtencionMesaDto.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class FacturacionAtencionMesaTempDto
    {
        public string CodSucursal { get; set; }
        public int IdFactur { get; set; }
        public DateTime Fecha { get; set; }
        public string CodProducto { get; set; }
        public short NroMesa { get; set; }
        public string NombreCliente { get; set; }
        public string CodUsuario { get; set; }
    }
}
