/*
 * Flat row of three strings and a decimal quantity, with no key, navigation property or behavior.
 */
using System.Data.Entity.ModelConfiguration;

namespace Soltenix.Poco.Entity_Manager
{
    public class AuxListaProdSucursal
    {
        public string DESCRIPCION { get; set; }
        public string ARTICULO { get; set; }
        public string NOMBRE { get; set; }
        public decimal CANTIDAD { get; set; }
    }
}
