/*
 * Fills the zone tree by forwarding each IArbolFactory call to a GestorZonas made in the
 * constructor. The full list comes from ObtenerListaZonas2 and filtering from FistrarDatosZonas,
 * and both receive the caller's context.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using System.Collections.Generic;

namespace Soltenix.Gestor.Factories.Implementacion.Arboles
{
    public class ArbolZona : IArbolFactory
    {
        private IGestorZonas _GestorZonas;

        public ArbolZona()
        {
            _GestorZonas = new GestorZonas();
        }

        public object CreacionFormulario()
        {
            // The form is chosen by string name, so a renamed form shows up only at run time.
            return new UtilFormulario().CrearObjetoFromNombre("CreaZonas");
        }

        public List<T> FiltrarDatos<T>(string pDato, bool pListado, EVNETECEntities contexto)
        {
            return _GestorZonas.FistrarDatosZonas<T>(pDato, pListado, contexto);
        }

        public List<T> PoblarArbol<T>(bool pListado, bool pActivo, EVNETECEntities contexto)
        {
            return _GestorZonas.ObtenerListaZonas2<T>(contexto);
        }
    }
}
