/*
 * Plain holder with no logic: two code and name pairs (CodUsuario with NomUsuario,
 * CodUsuarioRefrigerio with NomUsuarioRefrigerio), product data, an int Cantidad, a timestamp, and
 * Turno and Anulado flags that default to false.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class ListaRefrigeriosReconstruccionDto
    {
        public int NumRefrigerio { get; set; }
        public DateTime FechaHoraRegistro { get; set; }
        public string CodProducto { get; set; }
        public string Articulo { get; set; }
        public int Cantidad { get; set; }
        public string CodUsuario { get; set; }
        public string NomUsuario { get; set; }
        public string CodUsuarioRefrigerio { get; set; }
        public string NomUsuarioRefrigerio { get; set; }
        public bool Turno { get; set; }
        public bool Anulado { get; set; }
    }
}
