/*
 * Every member throws NotImplementedException, so a tree obtained with the key "Pantallas" fails
 * on any call. Besides the generic PoblarArbol, the class also declares a non-generic PoblarArbol
 * overload that returns object.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using System;
using System.Collections.Generic;

namespace Soltenix.Gestor.Factories.Implementacion.Arboles
{
    public class ArbolPantallas : IArbolFactory
    {
        public object CreacionFormulario()
        {
            throw new NotImplementedException();
        }

        public List<T> FiltrarDatos<T>(string pDato, bool pListado, EVNETECEntities contexto)
        {
            throw new NotImplementedException();
        }

        public object PoblarArbol(bool pListado, bool pActivo, EVNETECEntities contexto)
        {
            throw new NotImplementedException();
        }

        public List<T> PoblarArbol<T>(bool pListado, bool pActivo, EVNETECEntities contexto)
        {
            throw new NotImplementedException();
        }
    }
}
