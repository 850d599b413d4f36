/*
 * Same QR payment record as PagosQr, but attached to a FacturTemp, which holds at most one of
 * them.
 */
namespace Soltenix.Poco.Entity_Manager
{
    using System;
    
    public partial class PagosQrTemp
    {
        public string CodSucursal { get; set; }
        public int IdFactur { get; set; }
        public string NumTransaccion { get; set; }
        public System.DateTime FechaHoraRegistro { get; set; }

        public virtual FacturTemp FacturTemp { get; set; }
    }
}
