/*
 * Code, description and nullable active flag for one personnel group.
 */
namespace Soltenix.Poco.Modelos.Arboles
{
    public class GrupoPersonalDto
    {
        public string CodGrupoPersonal { get; set; }
        public string Descripcion { get; set; }
        public bool? Activo { get; set; }
    }
}
