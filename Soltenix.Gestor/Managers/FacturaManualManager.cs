/*
 * Validates a manual invoice by opening a new database context for each call and passing it to the
 * gestor, along with the authorization number, invoice number and branch code. The context is
 * disposed when the call ends.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using System;

namespace Soltenix.Gestor.Managers
{
    /// <summary>
    /// Validates manually issued invoices through the gestor.
    /// </summary>
    public class FacturaManualManager
    {
        /// <summary>
        /// Created once in the constructor and reused by every ValidaFactura call on this manager.
        /// </summary>
        private IGestorFacturaManual _GestorFacturaManual;

        public FacturaManualManager()
        {
            _GestorFacturaManual = new GestorFacturaManual();
        }

        public bool ValidaFactura(string pNumautorizacion, int pFactura, string pCodSucursal)
        {
            // The context is built before the try, so a failure creating it propagates to the
            // caller instead of returning false.
            using (var _Contexto = new EVNETECEntities(ConexionBDCOI.CadenaConexion()))
            {
                try
                {
                    var _reesul = _GestorFacturaManual.ValidaFactura(pNumautorizacion, pFactura, pCodSucursal, _Contexto);
                    return _reesul;
                }catch(Exception ex)
                {
                    // Any error reports the invoice as invalid.
                    string _MensajeError = ex.Message;
                    return false;
                }
            }
        }
    }
}
