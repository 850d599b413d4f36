/*
 * Provides a template tree that can only be listed. PoblarArbol forwards to a GestorPlantilla made
 * in the constructor, while form creation and filtering throw NotSupportedException, so callers
 * must not offer create or search actions for this tree.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using System;
using System.Collections.Generic;

namespace Soltenix.Gestor.Factories.Implementacion.Arboles
{
    public class ArbolPlantillaPresasSabores : IArbolFactory
    {
        private IGestorPlantilla gestorPlantilla;

        public ArbolPlantillaPresasSabores()
        {
            gestorPlantilla = new GestorPlantilla();
        }
        public object CreacionFormulario()
        {
            // Callers get an exception instead of a null form, so the unsupported action cannot
            // pass silently.
            throw new NotSupportedException();
        }

        public List<T> FiltrarDatos<T>(string pDato, bool pListado, Poco.Entity_Manager.EVNETECEntities contexto)
        {
            throw new NotSupportedException();
        }

        public List<T> PoblarArbol<T>(bool pListado, bool pActivo, Poco.Entity_Manager.EVNETECEntities contexto)
        {
            return gestorPlantilla.ObtenerListaPlantillasArbol<T>(contexto);
        }
    }
}
