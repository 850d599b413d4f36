/*
 * Provides burger data to the tree through a GestorHamburguesas built in the constructor, passing
 * the caller's context through on each call. The class has no access modifier, so it is internal
 * to its assembly, yet ArbolEspecifico still returns it as IArbolFactory.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Interfaces.Inventarios;
using Soltenix.Gestor.Negocio.Arboles;
using Soltenix.Poco.Entity_Manager;
using System.Collections.Generic;

namespace Soltenix.Gestor.Factories.Implementacion.Arboles
{
    class ArbolHamburguesas : IArbolFactory
    {
        private IGestorHamburguesas gestor;

        public ArbolHamburguesas()
        {
            gestor = new GestorHamburguesas();
        }

        public object CreacionFormulario()
        {
            UtilFormulario _UtilFormulario = new UtilFormulario();
            object _Form = _UtilFormulario.CrearObjetoFromNombre("CreaHamburguesas");
            return _Form;
        }

        public List<T> FiltrarDatos<T>(string pDato, bool pListado, EVNETECEntities contexto)
        {
            return gestor.FiltrarHamburguesasListado<T>(pDato, pListado, contexto);
        }

        /// <summary>
        /// pListado and pActivo are not forwarded.
        /// </summary>
        public List<T> PoblarArbol<T>(bool pListado, bool pActivo, EVNETECEntities contexto)
        {
            return gestor.ObtenerListaHamburguesasArbol<T>(contexto);
        }
    }
}
