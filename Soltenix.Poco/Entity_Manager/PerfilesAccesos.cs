/*
 * Grants one profile an access entry, with flags for active, save, modify and delete. It
 * references the profile and an Arbol record.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public partial class PerfilesAccesos
    {
        public int CodPerfil { get; set; }
        public string Nombre { get; set; }
        public bool Activo { get; set; }
        public bool Grabar { get; set; }
        public bool Modificar { get; set; }
        public bool Eliminar { get; set; }
        public string Acceso { get; set; }
        public string CodAcceso { get; set; }
    
        public virtual Arbol Arbol { get; set; }
        public virtual Perfiles Perfiles { get; set; }
    }
}
