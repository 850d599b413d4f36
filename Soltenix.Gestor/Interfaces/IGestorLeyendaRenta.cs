/*
 * Declares a list lookup and a bool-returning save that takes a code, a text and an active flag.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos.Configuracion;
using System.Collections.Generic;


namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorLeyendaRenta
    {
        List<LeyendaRentaDto> ObtieneLeyendaRenta(EVNETECEntities contexto);
        bool GrabarLeyendaRenta(string pCodigo,string pLeyenda,bool pActivo,EVNETECEntities contexto);
    }
}
