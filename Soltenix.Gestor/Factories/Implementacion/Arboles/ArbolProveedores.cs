/*
 * Supplies supplier data to the tree from a GestorProveedores created in the constructor, passing
 * the caller's context on each call. Both data methods catch any exception, keep only its message
 * in a local variable and return null, so a failure reaches the caller as a null list rather than
 * an exception.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using System.Collections.Generic;
using Soltenix.Gestor.Interfaces.Arboles;
using Soltenix.Gestor.Negocio.Arboles;

namespace Soltenix.Gestor.Factories.Implementacion.Arboles
{
    public class ArbolProveedores : IArbolFactory
    {
        #region Propiedades

        private readonly IGestorProveedor _GestorProveedores;

        #endregion

        #region COnstructores

        public ArbolProveedores()
        {
            _GestorProveedores = new GestorProveedores();
        }

        #endregion

        #region Métodos Públicos

        /// <summary>
        /// The form name is "CreaProveedores", and the form is returned untyped.
        /// </summary>
        public object CreacionFormulario()
        {
            UtilFormulario _UtilFormulario = new UtilFormulario();
            object _Form = _UtilFormulario.CrearObjetoFromNombre("CreaProveedores");
            return _Form;
        }

        public List<T> FiltrarDatos<T>(string pDato, bool pListado, EVNETECEntities contexto)
        {
            try
            {
                return _GestorProveedores.FiltrarProveedores<T>(pDato, pListado, contexto);
            }
            catch (System.Exception ex)
            {
                var error = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Neither pListado nor pActivo is forwarded; only the context reaches
        /// ObtenerListaProveedores.
        /// </summary>
        public List<T> PoblarArbol<T>(bool pListado, bool pActivo, EVNETECEntities contexto)
        {
            try
            {
                return _GestorProveedores.ObtenerListaProveedores<T>(contexto);
            }
            catch (System.Exception ex)
            {
                var error = ex.Message;
                return null;
            }
        }

        #endregion
    }
}
