/*
 * Same removal log as HistorialEliminacionFacturasManuales, but tied to a FacturTemp, whose
 * constructor starts the collection holding these entries.
 */
namespace Soltenix.Poco.Entity_Manager
{
    using System;
    
    public partial class HistorialEliminacionFacturasManualesTemp
    {
        public string CodSucursal { get; set; }
        public int IdFactur { get; set; }
        public string CodUsuarioEliminacion { get; set; }
        public string Motivo { get; set; }
        public System.DateTime FechaRegistro { get; set; }
        public bool Enviado { get; set; }
    
        public virtual FacturTemp FacturTemp { get; set; }
    }
}
