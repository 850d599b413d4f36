/*
 * Maps a CodPuntoDeVenta and CodImpresora to a PantallaFisica name, with no navigation references.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public partial class PuntoDeVentaPantalla
    {
        public string CodPuntoDeVenta { get; set; }
        public int CodImpresora { get; set; }
        public string PantallaFisica { get; set; }
    }
}
