/*
 * Supplies point-of-sale data to the tree through one GestorPuntoVenta per instance, passing the
 * caller's context through. Unlike most trees, its PoblarArbol looks at pListado.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using System.Collections.Generic;
using Soltenix.Gestor.Negocio;

namespace Soltenix.Gestor.Factories.Implementacion.Arboles
{
    public class ArbolPuntoVenta : IArbolFactory
    {
        #region Propiedades
        private IGestorPuntoVenta _GestorPuntoVenta;

        #endregion
        #region Constructores

        public ArbolPuntoVenta()
        {
            _GestorPuntoVenta = new GestorPuntoVenta();
        }
        #endregion

        #region Métodos Públicos

        public object CreacionFormulario()
        {
            UtilFormulario _UtilFormulario = new UtilFormulario();
            object _Form = _UtilFormulario.CrearObjetoFromNombre("CreaPuntoVenta");
            return _Form;
        }

        public List<T> PoblarArbol<T>(bool pListado, bool pActivo, EVNETECEntities contexto)
        {
            // Only pListado false loads data. With pListado true the method returns null, so a
            // listing caller gets no list from here. pActivo is never read.
            if (!pListado)
            {
                return _GestorPuntoVenta.ObtieneListaPuntoVenta<T>(contexto);
            }

            return null;
        }

        public List<T> FiltrarDatos<T>(string pDato, bool pListado, EVNETECEntities contexto)
        {
            // The search text, the flag and the context all go unchanged to the gestor's
            // FiltroDatos.
            var listado = _GestorPuntoVenta.FiltroDatos<T>(pDato, pListado, contexto);
            return listado;
        }
        #endregion
    }
}
