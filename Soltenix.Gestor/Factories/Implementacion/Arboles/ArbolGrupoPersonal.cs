/*
 * Fills the personal-group tree by forwarding each IArbolFactory call to a GestorGrupoPersonal
 * that the constructor creates, so every instance owns its own gestor. The caller picks the
 * element type T and supplies the entity context.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using System.Collections.Generic;
using Soltenix.Comun.Utils;

namespace Soltenix.Gestor.Factories.Implementacion.Arboles
{
    public class ArbolGrupoPersonal : IArbolFactory
    {
        private IGestorGrupoPersonal _GestorGrupoPersonal;

        public ArbolGrupoPersonal()
        {
            _GestorGrupoPersonal = new GestorGrupoPersonal();
        }
        public object CreacionFormulario()
        {
            // The form is named by a string, not a type, so a renamed form is not caught by the
            // compiler and fails only at run time.
            return new UtilFormulario().CrearObjetoFromNombre("CreaGrupoPersonal");
        }

        public List<T> FiltrarDatos<T>(string pDato, bool pListado, Poco.Entity_Manager.EVNETECEntities contexto)
        {
            return _GestorGrupoPersonal.FiltrarDatosGrupoPersonal<T>(pDato, pListado, contexto);
        }

        public List<T> PoblarArbol<T>(bool pListado, bool pActivo, Poco.Entity_Manager.EVNETECEntities contexto)
        {
            return _GestorGrupoPersonal.ObtieneListaGrupoPersonal<T>(contexto);
        }
    }
}
