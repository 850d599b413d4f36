/*
 * Carries a stored invoice header, from identifiers and dates through the payment split and
 * delivery fields, with no behavior. Its properties match FacturTempDto one for one in name, type
 * and order, except that this class ends with Nombredesc where FacturTempDto ends with FormaPagoId
 * and IdExterno. The two share no base type, so a property changed on one is not reflected on the
 * other.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class FacturReimpresionDatosFacturaDto
    {
        public string CodSucursal { get; set; }
        public int IdFactur { get; set; }
        public string NumAutorizacion { get; set; }
        public int Factura { get; set; }
        public int Comanda { get; set; }
        public DateTime Fecha { get; set; }
        public string CodCliente { get; set; }
        public string CodControl { get; set; }
        /// <summary>
        /// Anotado, Descuento, Vale, NumCanje, Jornalizacion, FechaHoraJornalizacion, Jornalizado,
        /// CobradoUsd and NDireccion are nullable, so null stays distinct from zero or false.
        /// </summary>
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
        public string Nombredesc { get; set; }
    }
}
