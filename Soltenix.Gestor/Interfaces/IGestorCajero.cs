/*
 * Cashier queries used around till closing. A cashier is identified either by user code and branch
 * or by enablement number and branch. Results come as DataTables, DTO lists, a date or a decimal
 * advance amount.
 */
using System;
using System.Collections.Generic;
using Soltenix.Poco.Entity_Manager;
using System.Data;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Ventas;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorCajero
    {
        DateTime ObtenerFechaMaximoCajero(EVNETECEntities contexto);
        DataTable ObtenerDatosDeCajero(string pCodUsuario, string pCodSucursal, EVNETECEntities contexto);
        decimal ObtenerMontoAnticiposDeCajero(int pNroHabilitacionCajero, string pCodSucursal, bool pBs, EVNETECEntities contexto);
        List<CajerosParaCierreDeCajaDto> ObtenerCajerosParaCierreCaja(DateTime pfecha, bool pTurno, string pCodSucursal,bool pReconstruccion, EVNETECEntities contexto);
        /// <summary>
        /// Overload of the user-code version: it uses the same branch code but finds the cashier by
        /// enablement number.
        /// </summary>
        DataTable ObtenerDatosDeCajero(int pNroHabilitacionCajero, string pCodSucursal, EVNETECEntities contexto);
        List<CajerosLista> ObtenerListaCajerosPorFecha(DateTime pfechaInicial,DateTime pfechaFinal, string pSucursal, EVNETECEntities contexto);
        List<CajeroHabilitadoDto> VerificaCajeroHabiltado(int pNroHabilitacionCajero, string pCodSucursal, EVNETECEntities contexto);
    }
}
