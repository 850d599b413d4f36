/*
 * Declares three lookups: an int from a user, a date and a bool flag; a typed list by table
 * number; and an untyped DataTable.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System.Collections.Generic;
using System.Data;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorFacturacionMesa
    {
        int VerificaAtencionMesa(string pCodUsuario, System.DateTime pFecha, bool pFacturacion, EVNETECEntities contexto);
        List<AsignacionAtencionMesaDto> ObtenerMesasAsignadas(int pNroMesa, EVNETECEntities contexto);
        DataTable ObtieneProductoValido(int pCodImpresora, string pCodTexto, EVNETECEntities contexto);
    }
}
