/*
 * Defines one named, typed parameter of the package given by CodPaquete.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public partial class ParametrosPaquetes
    {
        public int CodPaquete { get; set; }
        public string Parametro { get; set; }
        public string Descripcion { get; set; }
        public string Tipo { get; set; }
    
        public virtual Paquetes Paquetes { get; set; }
    }
}
