/*
 * Holds a released product voucher with client names and redemption details. Valor is an int here
 * while ValeLiberadoDetalleValorDto uses a decimal, and Canje, SucCanje, Sucursal and TipoCanje
 * are strings, so redemption state arrives as text rather than as a flag.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Soltenix.Poco.Modelos
{
    public class ValeLiberadoProductoQrDto
    {
        public string CodReferencia { get; set; }
        public int CodVale { get; set; }
        public string CodTipoVale { get; set; }
        public string CodCliente { get; set; }
        public string Descripcion { get; set; }
        public int NumLiberado { get; set; }
        public int Valor { get; set; }
        public DateTime FechaInicio { get; set; }
        public DateTime FechaExpiracion { get; set; }
        public int FacturaRespaldo { get; set; }
        public string Observacion { get; set; }
        /// <summary>
        /// CodValeQr is a long, so codes up to about 9.2e18 fit.
        /// </summary>
        public long CodValeQr { get; set; }
        public string Dato { get; set; }
        public string RazonSocial { get; set; }
        public string Nombres { get; set; }
        public string Canje { get; set; }
        public string SucCanje { get; set; }
        public string Sucursal { get; set; }
        public string TipoCanje { get; set; }
    }
}
