/*
 * Meets IArbolFactory for this tree without supporting any operation. Each of its four methods
 * throws NotSupportedException, including a non-generic PoblarArbol overload that returns object
 * and is not part of the interface, so every caller must expect and handle that exception.
 */
using Soltenix.Gestor.Interfaces;
using System;
using System.Collections.Generic;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Gestor.Negocio;

namespace Soltenix.Gestor.Factories.Implementacion.Arboles
{
    public class ArbolPresasSaboresInsumos : IArbolFactory
    {
        public object CreacionFormulario()
        {
            throw new NotSupportedException();
        }

        public List<T> FiltrarDatos<T>(string pDato, bool pListado, EVNETECEntities contexto)
        {
            throw new NotSupportedException();
        }

        public object PoblarArbol(bool pListado, bool pActivo, Poco.Entity_Manager.EVNETECEntities contexto)
        {
            throw new NotSupportedException();
        }

        public List<T> PoblarArbol<T>(bool pListado, bool pActivo, EVNETECEntities contexto)
        {
            throw new NotSupportedException();
        }
    }
}
