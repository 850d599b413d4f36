/*
 * Zone row for a branch: integer code, description, integer Costo and an integer Existe field.
 */
namespace Soltenix.Poco.Modelos.Configuracion
{

    public class SucursalZonaLista
    {
        public int CodZona { get; set; }
        public string Descripcion { get; set; }
        public int Costo { get; set; }
        public int Existe { get; set; }
    }
}
