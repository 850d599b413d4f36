/*
 * Holds one released voucher as a whole record: reference and code, type, client, batch, int
 * value, validity, Autorizado, Anulado and Canjeado flags, redemption number, user, invoice,
 * branch, remark, long CodValeQr, backing invoice, region and creation time. FechaCanjeado is the
 * only nullable date, so a voucher not yet redeemed can leave it null.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Soltenix.Poco.Modelos
{
    public class ValeLiberadoDto
    {
        public string CodReferencia { get; set; }
        public int CodVale { get; set; }
        public string CodTipoVale { get; set; }
        public string CodCliente { get; set; }
        public int NumLiberado { get; set; }
        public int Valor { get; set; }
        public DateTime FechaInicio { get; set; }
        public DateTime FechaExpiracion { get; set; }
        public bool Autorizado { get; set; }
        public bool Anulado { get; set; }
        public bool Canjeado { get; set; }
        public int NumCanje { get; set; }
        public string CodUsuario { get; set; }
        public int IdFactur { get; set; }
        public string CodSucursal { get; set; }
        public string Observacion { get; set; }
        public long CodValeQr { get; set; }
        public int FacturaRespaldo { get; set; }
        /// <summary>
        /// IdRegion is a byte, so it holds 0 to 255.
        /// </summary>
        public byte IdRegion { get; set; }
        public DateTime FechaCreacionVale { get; set; }
        public DateTime? FechaCanjeado { get; set; }
    }
}
