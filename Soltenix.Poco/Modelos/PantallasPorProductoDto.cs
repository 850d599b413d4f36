/*
 * Plain holder of text codes and names plus CodImpresora and Grupo as ints, which default to 0
 * when unset.
 */
namespace Soltenix.Poco.Modelos
{
    public class PantallasPorProductoDto
    {
        public string NombreTexto { get; set; }
        public string CodTexto { get; set; }
        public int CodImpresora { get; set; }
        public int Grupo { get; set; }
        public string Pantalla { get; set; }
        public string CodPuntoDeVenta { get; set; }
    }
}
