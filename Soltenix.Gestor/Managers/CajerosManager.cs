/*
 * Read-only lookups of cashier data for a branch. Each method opens a fresh context, hands it to
 * the shared GestorCajero and returns its result unchanged. On any exception every method returns
 * null instead of throwing, so null is the only failure signal and callers must check for it.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Ventas;
using System;
using System.Collections.Generic;
using System.Data;

namespace Soltenix.Gestor.Managers
{
    public class CajerosManager
    {
        private IGestorCajero _GestorCajero;
        private string _CadenaConexion;

        public CajerosManager()
        {
            _GestorCajero = new GestorCajero();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        /// <summary>
        /// pTurno and pReconstruccion go to the gestor unchanged; a null return means the query
        /// failed, not that the gestor produced a list.
        /// </summary>
        public List<CajerosParaCierreDeCajaDto> ObtenerCajerosParaCierreCaja(DateTime pfecha,bool pTurno,string pCodSucursal,bool pReconstruccion)
        {
            using (var dbContext = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var cajeros = _GestorCajero.ObtenerCajerosParaCierreCaja(pfecha, pTurno, pCodSucursal, pReconstruccion, dbContext);
                    return cajeros;
                }
                catch (Exception ex)
                {
                    var m = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Passes the date range and branch straight to the gestor; the bounds are not checked or
        /// reordered here.
        /// </summary>
        public List<CajerosLista> ObtenerListaCajerosPorFecha(DateTime pfechaInicial, DateTime pfechaFinal, string pSucursal)
        {
            using (var dbContext = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var cajeros = _GestorCajero.ObtenerListaCajerosPorFecha(pfechaInicial, pfechaFinal, pSucursal, dbContext);
                    return cajeros;
                }
                catch (Exception ex)
                {
                    var m = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns the gestor's DataTable for one cashier session in a branch, or null on any
        /// failure.
        /// </summary>
        public DataTable ObtenerDatosDeCajero(int pNroHabilitacionCajero,string pCodSucursal)
        {
            using (var dbContext = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var consulta = _GestorCajero.ObtenerDatosDeCajero(pNroHabilitacionCajero, pCodSucursal, dbContext);
                    return consulta;
                }
                catch (Exception ex)
                {
                    var m = ex.Message;
                    return null;
                }
            }
        }

    }
}
