/*
 * Plain holder of CodUsuario, Terminal, an int NroInstancia, a non-nullable Fecha and a Reinicio
 * flag that defaults to false.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class HistorialLoginLista
    {
        public string CodUsuario { get; set; }
        public string Terminal { get; set; }
        public int NroInstancia { get; set; }
        public DateTime Fecha { get; set; }
        public bool Reinicio { get; set; }
    }
}
