/*
 * Wraps GestorTipoTransaccion so each call gets its own EVNETECEntities context on the stored
 * connection string, and turns exceptions into sentinel values instead of rethrowing them. The
 * sentinel depends on the method: the list queries return null, ValidarAjusteCajero returns -1,
 * and ProcesarAjustesTipoTransaccion returns a ResultadoDto with Success -1 and the exception
 * message. Context construction sits outside each try, so a failure there still propagates.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;

namespace Soltenix.Gestor.Managers
{
    public class TipoTransaccionManager
    {
        IGestorTipoTransaccion _GestorTipoTransaccion;
        string _CadenaConexion;
        public TipoTransaccionManager()
        {
            _GestorTipoTransaccion = new GestorTipoTransaccion();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        public List<TipoTransaccionPagoDto> ObtenerTiposPagoActivos(int pOpcion)
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    return _GestorTipoTransaccion.ObtenerTiposPagoActivos(pOpcion, contexto);
                }
                catch (Exception ex) { string msg = ex.Message; return null; }
            }
        }

        public List<FacturaAjusteDto> ObtenerFacturasParaAjuste(int pNroHabilitacionCajero, string pCodSucursal, int pOpcion)
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    return _GestorTipoTransaccion.ObtenerFacturasParaAjuste(pNroHabilitacionCajero, pCodSucursal, pOpcion, contexto);
                }
                catch (Exception ex) { string msg = ex.Message; return null; }
            }
        }

        public int ValidarAjusteCajero(int pNroHabilitacionCajero, string pCodSucursal)
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // -1 marks failure. GestorTipoTransaccion yields 0 both when no row matches
                    // and when CantModif is null, so only a negative value means the query itself
                    // failed.
                    return _GestorTipoTransaccion.ValidarAjusteCajero(pNroHabilitacionCajero, pCodSucursal, contexto);
                }
                catch (Exception) { return -1; }
            }
        }

        public ResultadoDto ProcesarAjustesTipoTransaccion(string pJsonAjustes, string pCodUsuario, int pNroHabilitacionCajero, string pCodSucursal,int pOpciones)
        {

            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Gestor errors arrive as Success -1 from either layer, so callers check
                    // Success rather than catching.
                    return _GestorTipoTransaccion.ProcesarAjustesTipoTransaccion(pJsonAjustes, pCodUsuario, pNroHabilitacionCajero, pCodSucursal, pOpciones, contexto);
                }
                catch (Exception e) { return new ResultadoDto() { Success = -1, MensajeError = e.Message }; }
            }
        }

    }
}
