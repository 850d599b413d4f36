/*
 * Plain settable string trio that links a CodImpresora to its CodImpresoraPadre and carries an
 * Alias.
 */
using System.ComponentModel.DataAnnotations;

namespace Soltenix.Poco.Modelos
{
    public class AliasImpresoraLista
    {        
        public string CodImpresoraPadre { get; set; }

        public string CodImpresora { get; set; }

        public string Alias { get; set; }       
    }
}
