/*
 * Pairs a CodGrupoPersonal with its CodGrupoPersonalPadre and a Descripcion, all strings.
 */
using System.ComponentModel.DataAnnotations;

namespace Soltenix.Poco.Modelos
{
    public class GrupoPersonalLista
    {
        public string CodGrupoPersonalPadre { get; set; }

        public string CodGrupoPersonal { get; set; }

        public string Descripcion { get; set; }
    }
}
