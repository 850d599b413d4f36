/*
 * Row type holding an addition code, a name and a non-nullable active flag.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public partial class AdicionDisponibles
    {
        public string CodAdicion { get; set; }
        public string Nombre { get; set; }
        public bool Activo { get; set; }
    }
}
