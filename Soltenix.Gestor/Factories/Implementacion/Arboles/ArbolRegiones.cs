/*
 * Feeds region data to the tree from a RegionesManager created once and kept readonly. The manager
 * calls take no context, so the EVNETECEntities argument is unused, and PoblarArbol ignores both
 * flags.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Entity_Manager;
using System.Collections.Generic;

namespace Soltenix.Gestor.Factories.Implementacion.Arboles
{
    public class ArbolRegiones : IArbolFactory
    {
        private readonly RegionesManager _RegionesManager;

        public ArbolRegiones()
        {
            _RegionesManager = new RegionesManager();
        }

        /// <summary>
        /// The form is built from the name "CreaRegiones".
        /// </summary>
        public object CreacionFormulario()
        {
            UtilFormulario _UtilFormulario = new UtilFormulario();
            object _Form = _UtilFormulario.CrearObjetoFromNombre("CreaRegiones");
            return _Form;
        }

        /// <summary>
        /// Only the search text and pListado reach the manager.
        /// </summary>
        public List<T> FiltrarDatos<T>(string pDato, bool pListado, EVNETECEntities contexto)
        {
            return _RegionesManager.FiltrarRegiones<T>(pDato, pListado);
        }

        public List<T> PoblarArbol<T>(bool pListado, bool pActivo, EVNETECEntities contexto)
        {
            return _RegionesManager.ObtenerListaRegiones<T>();
        }
    }
}
