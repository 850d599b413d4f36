/*
 * Describes a package by name, server, execution path, script and active flag, and holds its
 * parameter definitions in a set the constructor starts empty.
 */
namespace Soltenix.Poco.Entity_Manager
{
    using System.Collections.Generic;
    
    public partial class Paquetes
    {
        public Paquetes()
        {
            this.ParametrosPaquetes = new HashSet<ParametrosPaquetes>();
        }
    
        public int CodPaquete { get; set; }
        public string Nombre { get; set; }
        public string Servidor { get; set; }
        public string RutaEjecucion { get; set; }
        public string ScriptsEjecucion { get; set; }
        public bool Activo { get; set; }
    
        public virtual ICollection<ParametrosPaquetes> ParametrosPaquetes { get; set; }
    }
}
