/*
 * Serves template data to the tree through a GestorPlantilla built in the constructor. Both data
 * methods hand the caller's context to the gestor, and the edit form comes from the name
 * "CreaPlantilla".
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using System.Collections.Generic;
using Soltenix.Gestor.Negocio;

namespace Soltenix.Gestor.Factories.Implementacion.Arboles
{
    public class ArbolPlantilla : IArbolFactory
    {
        #region Propiedades
        private IGestorPlantilla gestorPlantilla;
        #endregion

        #region Constructores
        public ArbolPlantilla()
        {
            gestorPlantilla = new GestorPlantilla();
        }
        #endregion

        #region Métodos Publicos
        public object CreacionFormulario()
        {
            UtilFormulario _UtilFormulario = new UtilFormulario();
            object _Form = _UtilFormulario.CrearObjetoFromNombre("CreaPlantilla");
            return _Form;
        }

        /// <summary>
        /// The search text and pListado are passed straight through; the matching rules live in the
        /// gestor.
        /// </summary>
        public List<T> FiltrarDatos<T>(string pDato, bool pListado, EVNETECEntities contexto)
        {
            return gestorPlantilla.FiltrarPlantilla<T>(pDato, pListado, contexto);
        }

        /// <summary>
        /// The flags do not reach the gestor.
        /// </summary>
        public List<T> PoblarArbol<T>(bool pListado, bool pActivo, EVNETECEntities contexto)
        {
            return gestorPlantilla.ObtenerListaPlantillasArbol<T>(contexto);
        }
        #endregion
    }
}
