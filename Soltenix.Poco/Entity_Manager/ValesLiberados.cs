/*
 * Holds one released voucher: its series and number, client, value, validity window, and flags for
 * authorized, cancelled and redeemed. It also links to the client account, the voucher type and
 * the series.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public class ValesLiberados
    {
        public string CodReferencia { get; set; }
        public int CodVale { get; set; }
        public string CodTipoVale { get; set; }
        public string CodCliente { get; set; }
        public int NumLiberado { get; set; }
        public int Valor { get; set; }
        /// <summary>
        /// FechaInicio and FechaExpiracion are non-nullable, so a new instance holds
        /// DateTime.MinValue in both until they are set.
        /// </summary>
        public System.DateTime FechaInicio { get; set; }
        public System.DateTime FechaExpiracion { get; set; }
        public bool Autorizado { get; set; }
        public bool Anulado { get; set; }
        public bool Canjeado { get; set; }
        /// <summary>
        /// NumCanje, IdFactur and FacturaRespaldo are nullable, so null is kept distinct from 0.
        /// </summary>
        public Nullable<int> NumCanje { get; set; }
        public string CodUsuario { get; set; }
        public Nullable<int> IdFactur { get; set; }
        public string CodSucursal { get; set; }
        public string Observacion { get; set; }
        public long CodValeQr { get; set; }
        public byte IdRegion { get; set; }
        public Nullable<int> FacturaRespaldo { get; set; }
    
        public virtual ClientesCuentasPorCobrar ClientesCuentasPorCobrar { get; set; }
        public virtual TipoVale TipoVale { get; set; }
        public virtual ValesSeries ValesSeries { get; set; }
    }
}
