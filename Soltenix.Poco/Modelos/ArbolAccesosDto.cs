/*
 * Plain data holder with no logic: four parent and child strings (PadreBar, HijoBar, Padre and
 * Hijo), name and text fields, and three nullable flags, so null is a third state beside true and
 * false.
 */
using System;

namespace Soltenix.Poco.Modelos
{
   public class ArbolAccesosDto
    {
        public string PadreBar { get; set; }
        public string HijoBar { get; set; }
        public string Padre { get; set; }
        public string Hijo { get; set; }
        public string NombreBar { get; set; }
        public string Nombre { get; set; }
        public string Evento { get; set; }
        public string Detalle { get; set; }
        public Nullable<bool> Grabar { get; set; }
        public Nullable<bool> Modificar { get; set; }
        public Nullable<bool> Eliminar { get; set; }
    }
}
