/*
 * Provides branch data to the tree through a GestorSucursal created in the constructor, with the
 * caller's context passed on. The form name is "CreaSucursal".
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using System.Collections.Generic;
using Soltenix.Gestor.Negocio;

namespace Soltenix.Gestor.Factories.Implementacion.Arboles
{
    public class ArbolSucursales : IArbolFactory
    {
        #region Propiedades
       private readonly IGestorSucursal _GestorSucursal;
        #endregion
        #region Constructores
        public ArbolSucursales()
        {
            
            _GestorSucursal = new GestorSucursal();
        }

        #endregion

        #region Métodos Públicos

        public object CreacionFormulario()
        {
            UtilFormulario _UtilFormulario = new UtilFormulario();
            object _Form = _UtilFormulario.CrearObjetoFromNombre("CreaSucursal");
            return _Form;
        }

        public List<T> FiltrarDatos<T>(string pDato, bool pListado, EVNETECEntities contexto)
        {
            // Any exception is caught, only its message is read into a local, and null is
            // returned, so callers must treat null as a failed search.
            try
            {
                return _GestorSucursal.FiltrarDatosSucursal<T>(pDato, pListado, contexto);
            }
            catch (System.Exception ex)
            {
                var error = ex.Message;
                return null;
            }
        }

        public List<T> PoblarArbol<T>(bool pListado, bool pActivo, EVNETECEntities contexto)
        {
            // Failures return null in the same way. pListado and pActivo are not forwarded, so
            // only the context shapes the call.
            try
            {
                return _GestorSucursal.ObtenerListaSucursales<T>(contexto);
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
