/*
 * Holds a text record with a required FechaInicio and a nullable FechaFin, plus the print settings
 * that refer to it, which start as an empty set.
 */
using System;
using System.Collections.Generic;

namespace Soltenix.Poco.Entity_Manager
{
    public class TextoFactura
    {
        public TextoFactura()
        {
            this.ConfigImpresionFactura = new HashSet<ConfigImpresionFactura>();
        }
    
        public int IdTexto { get; set; }
        public System.DateTime FechaInicio { get; set; }
        public Nullable<System.DateTime> FechaFin { get; set; }
    
        public virtual ICollection<ConfigImpresionFactura> ConfigImpresionFactura { get; set; }
    }
}
