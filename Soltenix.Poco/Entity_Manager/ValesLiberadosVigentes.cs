/*
 * Has exactly the same fields and navigation references as ValesLiberados, but as a separate type,
 * so an instance of one cannot be stored in a collection of the other. TipoVale and ValesSeries
 * hold each kind in its own set.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public class ValesLiberadosVigentes
    {
        public string CodReferencia { get; set; }
        public int CodVale { get; set; }
        public string CodTipoVale { get; set; }
        public string CodCliente { get; set; }
        public int NumLiberado { get; set; }
        public int Valor { get; set; }
        public System.DateTime FechaInicio { get; set; }
        public System.DateTime FechaExpiracion { get; set; }
        public bool Autorizado { get; set; }
        public bool Anulado { get; set; }
        public bool Canjeado { get; set; }
        public Nullable<int> NumCanje { get; set; }
        public string CodUsuario { get; set; }
        public Nullable<int> IdFactur { get; set; }
        public string CodSucursal { get; set; }
        public string Observacion { get; set; }
        public long CodValeQr { get; set; }
        /// <summary>
        /// IdRegion is a non-nullable byte here, unlike the nullable IdRegion on Sucursales.
        /// </summary>
        public byte IdRegion { get; set; }
        public Nullable<int> FacturaRespaldo { get; set; }

        public virtual ClientesCuentasPorCobrar ClientesCuentasPorCobrar { get; set; }
        public virtual TipoVale TipoVale { get; set; }
        public virtual ValesSeries ValesSeries { get; set; }
    }
}
