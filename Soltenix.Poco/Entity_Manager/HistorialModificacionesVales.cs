/*
 * Audits a voucher change by storing the old and new voucher and reference codes side by side. It
 * also keeps the redemption date and number, the acting user and branch, and references to their
 * Login and Sucursales records.
 */
namespace Soltenix.Poco.Entity_Manager
{
    using System;
    
    public partial class HistorialModificacionesVales
    {
        public System.DateTime FechaModificacion { get; set; }
        public int CodValeModificado { get; set; }
        public string CodReferenciaModificado { get; set; }
        public int CodValeNuevo { get; set; }
        public string CodReferenciaNuevo { get; set; }
        public System.DateTime FechaCanjeVale { get; set; }
        public int NumCanje { get; set; }
        public string CodUsuarioModificacion { get; set; }
        public string CodSucursal { get; set; }
    
        public virtual Login Login { get; set; }
        public virtual Sucursales Sucursales { get; set; }
    }
}
