/*
 * Row tied to a Factur through CodSucursal and IdFactur and to a Promociones through IdPromo;
 * Enviado and Impreso are independent flags.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public class CuponPromo
    {
        public string CodSucursal { get;set; }
        public int IdFactur { get;set; }
        public string NroCupon { get;set; }
        public string IdPromo { get;set; }
        public bool Enviado { get;set; }
        public bool Impreso { get;set; }

        public virtual Factur Factur { get;set; }
        public virtual Promociones Promociones { get;set; }
    }
}
