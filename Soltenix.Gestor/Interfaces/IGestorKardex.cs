/*
 * Declares two kardex lists whose date bounds arrive as strings, not DateTime, so date format and
 * parsing are left to caller and implementation.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System.Collections.Generic;


namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorKardex
    {
        List<KardexDto> KardexLIst(string pFechaInicio, string pFechaFin,string pCodInsumo,string pCodSucursal, EVNETECEntities contexto);
        List<KardexProfundidadDto> ProfundidadKardexList(string pFechaIni, string pFechaFin, string pCodInsumo, string pCodSucursal,string pCodMotivo,string pCodTipo, EVNETECEntities contexto);
    }
}
