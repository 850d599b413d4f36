/*
 * Holds one external voucher use at a till: id, branch, cashier session, invoice link, dates,
 * voucher and client codes, the redeeming client's Ci and name, and two flags. IdFactur and
 * Factura are nullable, so a row can exist with no invoice linked.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Soltenix.Poco.Modelos
{
    public class ValesExternosDto
    {
        public int IdValeExterno { get; set; }
        public string CodSucursal { get; set; }
        public int NroHabilitacionCajero { get; set; }
        public int? IdFactur { get; set; }
        public int? Factura { get; set; }
        public DateTime Fecha { get; set; }
        public DateTime FechaHoraEmision { get; set; }
        public string CodVale { get; set; }
        public string CodCliente { get; set; }
        public string CiClienteCanje { get; set; }
        public string NombreClienteCanje { get; set; }
        public bool EstadoRedimido { get; set; }
        public bool FacturaValCraken { get; set; }
    }

}
