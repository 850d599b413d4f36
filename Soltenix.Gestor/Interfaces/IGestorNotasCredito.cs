/*
 * Declares a single query that returns a DateTime read through the given context.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorNotasCredito
    {
        DateTime ObtenerFechaMaximoCajero(EVNETECEntities contexto);
    }
}
