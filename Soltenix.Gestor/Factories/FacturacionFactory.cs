/*
 * Abstract base whose single method maps a billing type key to an implementation.
 */
using Soltenix.Gestor.Interfaces;

namespace Soltenix.Gestor.Factories
{
    public abstract class FacturacionFactory
    {
        public abstract IFacturacionFactory iFactoryImp(string tipoFacturacion);
    }
}
