/*
 * Stores why an invoice was voided, by whom and when. Login and Personal both hold collections of
 * these records, and it references each of them.
 */
namespace Soltenix.Poco.Entity_Manager
{
    using System;
    
    public partial class MotivoAnulacionFactura
    {
        public string CodSucursal { get; set; }
        public int IdFactur { get; set; }
        public string CodUsuario { get; set; }
        public string Motivo { get; set; }
        public System.DateTime FechaHora { get; set; }

        public virtual Login Login { get; set; }
        public virtual Personal Personal { get; set; }
    }
}
