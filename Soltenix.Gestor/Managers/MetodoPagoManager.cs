/*
 * Looks up payment methods by description through the payment-method gestor, opening a fresh
 * EVNETECEntities context per call from the connection string read once at construction.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos.Arboles;
using System;

using System.Collections.Generic;

namespace Soltenix.Gestor.Managers
{
    public class MetodoPagoManager
    {

        #region Parametros 

        private readonly IGestorMetodoPago _GestorMetodoPago;
        private readonly string _CadenaConexion;
        #endregion

        #region Constructors

        public MetodoPagoManager()
        {
            _GestorMetodoPago = new GestorMetodoPago();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }
        #endregion


        public List<MetodoPagoDto> FiltroMetodoPago(string pDescripcion, bool pBuscaPuntoVenta)
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // The filter is generic and typed here to MetodoPagoDto; pBuscaPuntoVenta is
                    // passed through unchanged.
                    return _GestorMetodoPago.FiltroDatos<MetodoPagoDto>(pDescripcion, pBuscaPuntoVenta, contexto);
                }
                catch (Exception ex)
                {
                    string mensaje = ex.Message;
                    // Any exception, from the context or the gestor, gives null instead of
                    // propagating, so callers must treat null as failure.
                    return null;
                }

            }
        }

    }
}
