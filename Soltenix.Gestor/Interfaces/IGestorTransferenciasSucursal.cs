/*
 * Declares queries on transfers between branches, keyed by sending branch, receiving branch, date
 * and transfer operation number. They cover a report for one operation, operation numbers and
 * sending branches as DataTables, operation detail, two bool checks and a date-range report.
 */
using System.Collections.Generic;
using System.Data;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorTransferenciasSucursal
    {
        List<ReporteTransferenciaSucursalDto> ReporteTransferenciaSucursal(string pCodSucursal, int pNumOperacionTransferencia, EVNETECEntities contexto);
        /// <summary>
        /// Both DataTable queries filter by date and receiving branch, and this one also filters by
        /// sending branch.
        /// </summary>
        DataTable ObtieneNumeroOperacionFiltradoTransferenciaSucursal(string pSucRecibe, string pSucSale, System.DateTime pFecha, EVNETECEntities contexto);
        List<ObtieneDetalleTransferenciaSegunNroOperacionDto> ObtieneDetalleTransferenciaSegunNroOperacion(string pSucSale, int pNumOperacionTransferencia, EVNETECEntities contexto);
        /// <summary>
        /// Checks one operation, identified by number, date and sending branch, and answers with a
        /// bool.
        /// </summary>
        bool ValidaConfirmacionDeTransferencia(int pNumOperacionTransferencia, System.DateTime pFecha, string pSucSale, EVNETECEntities contexto);
        DataTable ObtieneSucursalesHicierontransferencia(System.DateTime pFecha, string pSucRecibe, EVNETECEntities contexto);
        List<ReporteTransferenciasEntreSucursalesDto> ReporteTransferenciasEntreSucursales(System.DateTime pFechaDesde, System.DateTime pFechaHasta, string pCodSucursal, EVNETECEntities contexto);
        /// <summary>
        /// Takes only the branch code, with no operation number or date.
        /// </summary>
        bool ValidaTransferenciasSinConfirmar(string pCodSucursal, EVNETECEntities contexto);
    }
}
