/*
 * Records for a FechaVenta string a CodUsuario, a bool Chek and a required FechaRegistro.
 */
using System;

namespace Soltenix.Poco.Entity_Manager
{
    public partial class SapInterfazCheck
    {
        public string FechaVenta { get; set; }
        public string CodUsuario { get; set; }
        public bool Chek { get; set; }
        public System.DateTime FechaRegistro { get; set; }
    }
}
