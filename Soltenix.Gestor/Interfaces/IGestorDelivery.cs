/*
 * Answers, as a bool, whether a delivery number gets priority.
 */
using Soltenix.Poco.Entity_Manager;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorDelivery
    {
        bool ObtenerPrioridadParaDelivery(int pNumDelivery, EVNETECEntities contexto);
    }
}
