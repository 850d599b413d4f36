/*
 * Dosage queries: generic lists per branch and of LeyRenta data, plus active dosages as a
 * DataTable filtered by branch, manual flag and pActivaSfe.
 */
using Soltenix.Poco.Entity_Manager;
using System.Collections.Generic;
using System.Data;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorDosificacion
    {
        List<T> ObtieneDosificaciones<T>(string pCodSucursal, EVNETECEntities contexto);
        List<T> ObtieneLeyRenta<T>(EVNETECEntities contexto);
        DataTable ObtieneDosificacionesActivos(string pCodSucursal, bool pManual, EVNETECEntities contexto, bool pActivaSfe);
    }
}
