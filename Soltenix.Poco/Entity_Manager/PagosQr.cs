/*
 * Records a QR payment's transaction number and registration time against an invoice, with a
 * reference to its Factur.
 */
namespace Soltenix.Poco.Entity_Manager
{
    using System;
    
    public partial class PagosQr
    {
        public string CodSucursal { get; set; }
        public int IdFactur { get; set; }
        public string NumTransaccion { get; set; }
        public System.DateTime FechaHoraRegistro { get; set; }
    
        public virtual Factur Factur { get; set; }
    }
}
