/*
 * Assigns a text entry, named by CodTexto and NombreTexto, to the Impresoras row CodImpresora
 * within a numeric Grupo.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public partial class ProductosImpresora
    {
        public string NombreTexto { get; set; }
        public string CodTexto { get; set; }
        public int CodImpresora { get; set; }
        public int Grupo { get; set; }

        public virtual Impresoras Impresoras { get; set; }
    }
}
