/*
 * Plain holder of CodSucursal, NumRefrigerio, a registration timestamp, Comanda, CodUsuario, and
 * Turno and Anulado flags that default to false.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class RefrigeriosDto
    {
        public string CodSucursal { get; set; }
        public int NumRefrigerio { get; set; }
        public DateTime FechaHoraRegistro { get; set; }
        public int Comanda { get; set; }
        public string CodUsuario { get; set; }
        public bool Turno { get; set; }
        public bool Anulado { get; set; }

    }
}
