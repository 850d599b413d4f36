/*
 * Flat row of four strings, CodSucursal among them, with no key or navigation property declared.
 */
using System.Data.Entity.ModelConfiguration;

namespace Soltenix.Poco.Entity_Manager
{
   public class Cardcode
    {
        public string CodSucursal { get; set; }
        public string CardCode1 { get; set; }
        public string Nombre { get; set; }
        public string Warehousecode { get; set; }

    }
}
