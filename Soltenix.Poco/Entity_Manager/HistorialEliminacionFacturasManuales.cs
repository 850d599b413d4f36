/*
 * Logs the removal of a manual invoice: who removed it, why, when, and whether the entry was sent.
 * CodSucursal and IdFactur identify the invoice, and a Factur reference points to it.
 */
namespace Soltenix.Poco.Entity_Manager
{
    using System;
    
    public partial class HistorialEliminacionFacturasManuales
    {
        public string CodSucursal { get; set; }
        public int IdFactur { get; set; }
        public string CodUsuarioEliminacion { get; set; }
        public string Motivo { get; set; }
        public System.DateTime FechaRegistro { get; set; }
        public bool Enviado { get; set; }
    
        public virtual Factur Factur { get; set; }
    }
}
