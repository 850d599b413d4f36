/*
 * Declares two DataTable lookups, one filtered by a date passed as a string and one by an int
 * event code.
 */
using Soltenix.Poco.Entity_Manager;
using System.Data;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorEventosSucursal
    {
        DataTable ObtieneEventosPorFecha(string pFechaEvento, EVNETECEntities contexto);
        DataTable ObtieneProductosInsumosByEvento(int pCodEvento, EVNETECEntities contexto);
    }
}
