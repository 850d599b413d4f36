/*
 * Template code, its description and a nullable active flag.
 */
namespace Soltenix.Poco.Modelos.Arboles
{
    public class PlantillaDto
    {
        public string CodPlantilla { get; set; }
        public string DescripcionPlantilla { get; set; }
        public bool? Activo { get; set; }
    }
}
