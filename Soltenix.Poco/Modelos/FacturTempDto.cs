/*
 * Holds one invoice header with its payment split (Efectivo, Tarjeta, Vales, CuentasXCobrar,
 * Cambio, CobradoUsd) and delivery fields, and is the header type carried by VentaDto. Up to
 * NDireccion its properties mirror FacturReimpresionDatosFacturaDto. The classes are unrelated
 * types, so a change to one does not reach the other.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class FacturTempDto
    {
        public string CodSucursal { get; set; }
        public int IdFactur { get; set; }
        public string NumAutorizacion { get; set; }
        public int Factura { get; set; }
        public int Comanda { get; set; }
        /// <summary>
        /// Fecha and FechaHoraRegistro are non-nullable, so an unset value reads as
        /// DateTime.MinValue rather than null. Among the dates, only FechaHoraJornalizacion can be
        /// null.
        /// </summary>
        public DateTime Fecha { get; set; }
        public string CodCliente { get; set; }
        public string CodControl { get; set; }
        public decimal? Anotado { get; set; }
        public decimal? Descuento { get; set; }
        public decimal Cobrado { get; set; }
        public string Nombre { get; set; }
        public string TipoConsumo { get; set; }
        public bool? Vale { get; set; }
        public int? NumCanje { get; set; }
        public string CodDescuento { get; set; }
        public string CodUsuario { get; set; }
        public string Nit { get; set; }
        public int? Jornalizacion { get; set; }
        public DateTime? FechaHoraJornalizacion { get; set; }
        public DateTime FechaHoraRegistro { get; set; }
        public string Estado { get; set; }
        public bool? Jornalizado { get; set; }
        public string CodReferencia { get; set; }
        public string CodVale { get; set; }
        public string CodPuntoDeVenta { get; set; }
        public int NroHabilitacionCajero { get; set; }
        public bool Moneda { get; set; }
        public decimal CuentasXCobrar { get; set; }
        public decimal Vales { get; set; }
        public decimal Tarjeta { get; set; }
        public decimal? CobradoUsd { get; set; }
        public string CodUsuarioVenta { get; set; }
        public decimal Cambio { get; set; }
        public decimal Efectivo { get; set; }
        public string CodDelivery { get; set; }
        public int? NDireccion { get; set; }
        /// <summary>
        /// FormaPagoId and IdExterno are not on FacturReimpresionDatosFacturaDto. FormaPagoId
        /// defaults to 0 and IdExterno to null.
        /// </summary>
        public int FormaPagoId { get; set; }
        public string IdExterno { get; set; }
    }
}
