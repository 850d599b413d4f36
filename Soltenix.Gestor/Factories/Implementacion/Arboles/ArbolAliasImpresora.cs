/*
 * Backs the printer-alias tree by delegating to one ImpresorasManager that is created in the
 * constructor and reused by every call. The EVNETECEntities context and pActivo that the tree
 * methods receive are not passed on, so the manager works without the caller's context.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Managers;
using Soltenix.Poco.Entity_Manager;
using System.Collections.Generic;

namespace Soltenix.Gestor.Factories.Implementacion.Arboles
{
    public class ArbolAliasImpresora : IArbolFactory
    {
        private ImpresorasManager _ImpresorasManager;
        IGestorAliasImpresora gestorAliasImpresora;

        public ArbolAliasImpresora()
        {
            _ImpresorasManager = new ImpresorasManager();
        }

        /// <summary>
        /// Returns the form created from the name "CreaAliasImpresora" as an untyped object.
        /// </summary>
        public object CreacionFormulario()
        {
            UtilFormulario _UtilFormulario = new UtilFormulario();
            object _Form = _UtilFormulario.CrearObjetoFromNombre("CreaAliasImpresora");
            return _Form;
        }

        public List<T> FiltrarDatos<T>(string pDato, bool pListado, EVNETECEntities contexto)
        {
            return _ImpresorasManager.FiltrarImpresoras<T>(pDato, pListado);
        }

        public List<T> PoblarArbol<T>(bool pListado, bool pActivo, EVNETECEntities contexto)
        {
            return _ImpresorasManager.ObtenerListaImpresorasArbol<T>();
        }
    }



}
