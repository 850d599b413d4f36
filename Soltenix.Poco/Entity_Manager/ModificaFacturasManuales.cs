/*
 * Records a change to a manual invoice: number, authorisation, taxpayer id, business name and
 * amount, plus user and time. It has an Actualizado flag and a reference to the Factur it
 * concerns.
 */
namespace Soltenix.Poco.Entity_Manager
{
    using System;
    
    public partial class ModificaFacturasManuales
    {
        public string CodSucursal { get; set; }
        public int IdFactur { get; set; }
        public int Factura { get; set; }
        public string NumAutorizacion { get; set; }
        public string CodUsuario { get; set; }
        public System.DateTime FechaHora { get; set; }
        public string Nit { get; set; }
        public string RazonSocial { get; set; }
        public bool Actualizado { get; set; }
        public decimal Monto { get; set; }
    
        public virtual Factur Factur { get; set; }
    }
}
