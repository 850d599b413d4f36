/*
 * Defines a report row for external vouchers and a small value-text type for picking a voucher
 * type. The report's Tipo is a string while the picker carries an int Valor, and no code here
 * links the two.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Soltenix.Poco.Modelos
{
    public class ReporteValesExternosCXC_Dto
    {
        public string CodSucursal { get; set; }
        public string Sucursal { get; set; }
        public DateTime Fecha { get; set; }
        public int Factura { get; set; }
        public string Tipo { get; set; }
        /// <summary>
        /// Valor is a decimal here but an int in TipoValExternosCXC.
        /// </summary>
        public decimal Valor { get; set; } 
        public string Ci_Documento { get; set; }
        public string Nombres { get; set; }
        public string Vale { get; set; }
        public string Estado { get; set; }
        public string EstadoFacturado { get; set; }
        public string CiClienteCanje { get; set; }
        public string NombreClienteCanje { get; set; }
    }

    public class TipoValExternosCXC
    {
        public int Valor { get; set; }
        public string Texto { get; set; }

        /// <summary>
        /// Returns Texto so a list or combo box that shows items through ToString displays the
        /// text; a null Texto yields null.
        /// </summary>
        public override string ToString()
        {
            return Texto;
        }
    }

}
