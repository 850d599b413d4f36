/*
 * Provides client-type data to the tree from a GestorTipoCliente created in the constructor,
 * handing it the caller's context on each call. The edit form is created from the name
 * "CreaTipoCliente".
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using System.Collections.Generic;
using Soltenix.Gestor.Negocio;

namespace Soltenix.Gestor.Factories.Implementacion.Arboles
{
    public class ArbolTipoCliente : IArbolFactory
    {
        #region Propiedades
        private IGestorTipoCliente _GestorTipoCliente;
        #endregion
        #region Constructor

        public ArbolTipoCliente()
        {
            _GestorTipoCliente = new GestorTipoCliente();
        }
        #endregion

        #region Metodos Públicos

        public object CreacionFormulario()
        {
            UtilFormulario _UtilFormulario = new UtilFormulario();
            object _Form = _UtilFormulario.CrearObjetoFromNombre("CreaTipoCliente");
            return _Form;
        }

        /// <summary>
        /// pDato and pListado go unchanged to FiltrarTipoCliente.
        /// </summary>
        public List<T> FiltrarDatos<T>(string pDato, bool pListado, EVNETECEntities contexto)
        {
            return _GestorTipoCliente.FiltrarTipoCliente<T>(pDato, pListado, contexto);
        }

        /// <summary>
        /// The two flags stop here; only the context goes to the gestor.
        /// </summary>
        public List<T> PoblarArbol<T>(bool pListado, bool pActivo, EVNETECEntities contexto)
        {
            return _GestorTipoCliente.ObtenerListaTipoCliente<T>(contexto);
        }
        #endregion
    }
}
