/*
 * Only the non-generic PoblarArbol returns data here; the form method and the generic methods
 * throw NotImplementedException. That overload returns an untyped list, so callers must know which
 * list type each flag combination produces.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using System.Collections.Generic;
using System.Linq;
using Soltenix.Gestor.Negocio;

namespace Soltenix.Gestor.Factories.Implementacion.Arboles
{
    public class ArbolPromociones : IArbolFactory
    {
        #region Propiedades
        private readonly IGestorPromociones gestorPromociones;
        #endregion

        #region Constructores

        public ArbolPromociones()
        {
            gestorPromociones= new GestorPromociones();
        }

        #endregion

        #region Métodos Publicos

        public object CreacionFormulario()
        {
            throw new System.NotImplementedException();
        }

        public List<T> FiltrarDatos<T>(string pDato, bool pListado, EVNETECEntities contexto)
        {
            throw new System.NotImplementedException();
        }

        public object PoblarArbol(bool pListado, bool pActivo, EVNETECEntities contexto)
        {
            // There are three cases. pActivo true returns every promotion whose Activo is true,
            // whatever pListado is. pActivo false with pListado false returns the gestor's list.
            // pActivo false with pListado true returns all promotions ordered by IdPromo.
            if (!pActivo)
            {
                if (!pListado)
                {
                    return gestorPromociones.ObtenerListaPromociones(contexto);
                }
                else
                {
                    // ToList runs each query at once against the caller's context.
                    return contexto.Promociones.OrderBy(y => y.IdPromo).ToList();
                }
            }
            else
            {
                return contexto.Promociones.Where(x => x.Activo == true).ToList();
            }
        }

        public List<T> PoblarArbol<T>(bool pListado, bool pActivo, EVNETECEntities contexto)
        {
            throw new System.NotImplementedException();
        }

        #endregion
    }
}
