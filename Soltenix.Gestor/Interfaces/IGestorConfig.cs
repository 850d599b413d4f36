/*
 * Configuration and server queries: config rows or a single value by variable name, the server
 * name for a branch, the server date through two separate calls, and the latest dollar rate.
 */
using System.Collections.Generic;
using Soltenix.Poco.Entity_Manager;
using System;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorConfig
    {
        List<Config> ObtieneConfiguracion(string variable, EVNETECEntities contexto);
        string ObtieneValorConfig(string variable, EVNETECEntities contexto);
        string ObtieneNombreServidor(string pCodSucrsal, EVNETECEntities contexto);
        DateTime ObtieneFechaServidor(EVNETECEntities contexto);
        DateTime FechaServidor(EVNETECEntities contexto);
        decimal ObtieneUltimaCotizacionDolar(EVNETECEntities contexto);
    }
}
