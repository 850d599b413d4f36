/*
 * Fills the voucher-type tree by forwarding each IArbolFactory call to a GestorTipoVale created in
 * the constructor. The caller's element type T and entity context are passed straight through.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using System.Collections.Generic;

namespace Soltenix.Gestor.Factories.Implementacion.Arboles
{
    public class ArbolTipoVale : IArbolFactory
    {
        private IGestorTipoVale _GestorTipoVale;

        public ArbolTipoVale()
        {
            _GestorTipoVale = new GestorTipoVale();
        }

        public object CreacionFormulario()
        {
            // The form is selected by string name, so renaming it is not caught by the compiler.
            return new UtilFormulario().CrearObjetoFromNombre("CreaTipoVale");
        }

        public List<T> FiltrarDatos<T>(string pDato, bool pListado, EVNETECEntities contexto)
        {
            return _GestorTipoVale.FiltrarTipoVales<T>(pDato, pListado, contexto);
        }

        public List<T> PoblarArbol<T>(bool pListado, bool pActivo, EVNETECEntities contexto)
        {
            return _GestorTipoVale.ObtenerListaTipoVales<T>(contexto);
        }
    }
}
