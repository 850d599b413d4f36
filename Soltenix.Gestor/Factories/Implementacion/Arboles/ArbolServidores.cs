/*
 * Provides server data to the tree from a ServidoresManager made in the constructor. Neither data
 * method passes the caller's context on, and PoblarArbol also drops both flags.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Entity_Manager;
using System.Collections.Generic;

namespace Soltenix.Gestor.Factories.Implementacion.Arboles
{
    public class ArbolServidores : IArbolFactory
    {

        private ServidoresManager _ServidoresManager;

        public ArbolServidores()
        {
            _ServidoresManager = new ServidoresManager();
        }

        /// <summary>
        /// Returns the object created for the name "CreaServidores" without casting it.
        /// </summary>
        public object CreacionFormulario()
        {
            UtilFormulario _UtilFormulario = new UtilFormulario();
            object _Form = _UtilFormulario.CrearObjetoFromNombre("CreaServidores");
            return _Form;
        }

        /// <summary>
        /// pDato and pListado are handed to FiltrarServidores as received.
        /// </summary>
        public List<T> FiltrarDatos<T>(string pDato, bool pListado, EVNETECEntities contexto)
        {
            return _ServidoresManager.FiltrarServidores<T>(pDato, pListado);
        }

        public List<T> PoblarArbol<T>(bool pListado, bool pActivo, EVNETECEntities contexto)
        {
            return _ServidoresManager.ObtenerListaServidores<T>();
        }
    }
}
