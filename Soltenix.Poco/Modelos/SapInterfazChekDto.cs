/*
 * Records a FechaVenta string, CodUsuario, a Chek bool and a FechaRegistro timestamp, with no
 * behavior.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class SapInterfazChekDto
    {
        public string FechaVenta { get; set; }
        public string CodUsuario { get; set; }
        public  bool Chek { get; set; }
        public DateTime FechaRegistro { get; set; }
    }
}
