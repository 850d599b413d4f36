/*
 * Flat record with upper-case names that holds branch, invoice, customer and amount values. It has
 * no logic, so any relation among COBRADO, SUBTOTAL, DESCUENTO, IMPORTE_FISCAL and the others is
 * whatever the filler supplies.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class DavinciDto
    {
		public string CODIGO_SUCURSAL { get; set; }
		public string NOMBRE_SUCURSAL { get; set; }
		public string ESPECIF { get; set; }
		/// <summary>
		/// NRO is a 64-bit integer while FACTURA is a 32-bit int, so only NRO can hold values above
		/// int.MaxValue.
		/// </summary>
		public Int64 NRO { get; set; }
		public DateTime FECHA { get; set; }
		public int FACTURA { get; set; }
		public string NUM_AUTORIZACION { get; set; }
		public string ESTADO { get; set; }
		public string NIT { get; set; }
		public string NOMBRE { get; set; }
		public decimal COBRADO { get; set; }
		public decimal ICE { get; set; }
		public decimal EXCENTO { get; set; }
		public decimal VTASGRAB { get; set; }
		public decimal SUBTOTAL { get; set; }
		public decimal DESCUENTO { get; set; }
		public decimal IMPORTE_FISCAL { get; set; }
		public decimal DEBITOFISCAL { get; set; }
		public string COD_CONTROL { get; set; }

	}
}
