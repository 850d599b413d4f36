/*
 * Keeps a named counter with its current integer value and a description.
 */
namespace Soltenix.Poco.Entity_Manager
{
    public partial class NumeroDocumento
    {
        public string Variable { get; set; }
        public int Actual { get; set; }
        public string Descripcion { get; set; }
    }
}
