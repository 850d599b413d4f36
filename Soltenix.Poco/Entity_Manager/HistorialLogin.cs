/*
 * Records a login by a user on a terminal and instance, with its time and a restart flag. Login
 * holds it as one reference, not a list.
 */
namespace Soltenix.Poco.Entity_Manager
{
    using System;
    
    public partial class HistorialLogin
    {
        public string CodUsuario { get; set; }
        public string Terminal { get; set; }
        public int NroInstancia { get; set; }
        public System.DateTime Fecha { get; set; }
        public bool Reinicio { get; set; }
    
        public virtual Login Login { get; set; }
    }
}
