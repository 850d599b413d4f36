/*
 * Links a text's name and code to an integer printer code and a numeric Grupo.
 */
namespace Soltenix.Poco.Modelos.Configuracion
{
    public class ProductosImpresoraDto
    {
        public string NombreTexto { get; set; }
        public string CodTexto { get; set; }
        public int CodImpresora { get; set; }

        public int Grupo { get; set; }
    }
}
