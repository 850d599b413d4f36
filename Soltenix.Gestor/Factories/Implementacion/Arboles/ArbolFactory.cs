/*
 * Abstract base mapping a tree-type key to its IArbolFactory implementation.
 */
using Soltenix.Gestor.Interfaces;

namespace Soltenix.Gestor.Factories.Implementacion.Arboles
{
    public abstract class ArbolFactory
    {
        public abstract IArbolFactory arbolImplementacion(string tipoArbol);
    }
}
