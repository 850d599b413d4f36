/*
 * Ties a PuntoDeVenta code to a CodImpresora and ImpresoraFisica; the reference is named
 * PuntoDeVenta1 because the string property already uses the name PuntoDeVenta.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public partial class PuntoDeVentaImpresora
    {
        public string PuntoDeVenta { get; set; }
        public int CodImpresora { get; set; }
        public string ImpresoraFisica { get; set; }

        public virtual Impresoras Impresoras { get; set; }
        public virtual PuntoDeVenta PuntoDeVenta1 { get; set; }
    }
}
