/*
 * Template input row: input code, article name and nullable active flag.
 */
namespace Soltenix.Poco.Modelos.Inventarios
{
    public class PlantillaInsumosDto
    {
        public string CodInsumo { get; set; }
        public string Articulo { get; set; }
        public bool? Activo { get; set; }
    }
}
