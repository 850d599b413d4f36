/*
 * Lists the active available additions by projecting the AdicionDisponibles rows whose Activo is
 * true into AdicionDisponibleLista objects and returning them as a list.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System.Collections.Generic;
using System.Linq;

namespace Soltenix.Gestor.Negocio
{
    public class GestorAdicion : IGestorAdicion
    {

        public List<AdicionDisponibleLista> ObtieneAdicion(EVNETECEntities contexto)
        {

            var adicioones = contexto.AdicionDisponibles.Where(x => x.Activo == true);

            var adicionesImp = UtilFunciones.TransformarIQueryableADto<AdicionDisponibleLista>(adicioones);

            return adicionesImp.ToList();
        }

    }
}
