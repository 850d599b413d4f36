/*
 * Holds a non-nullable Fecha with CodInsumo and Articulo strings.
 */
using System;

namespace Soltenix.Poco.Modelos
{
    public class InsumosSinConfirmarDto
    {
        public DateTime Fecha { get; set; }
        public string CodInsumo { get; set; }
        public string Articulo { get; set; }
    }
}
