/*
 * Wraps each IGestorPaquete operation in its own short-lived EVNETECEntities context, built from a
 * connection string read once in the constructor and disposed as soon as the call returns. Most
 * methods open the context on the local connection string, while the two transfer methods use the
 * central one. Some methods turn any exception thrown by the gestor into the returned string; the
 * rest let exceptions reach the caller. The gestor instance and the two strings are the only state
 * kept between calls.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Comun.Utils;
using System;

namespace Soltenix.Gestor.Managers
{
    public class PaquetesManager
    {
        /// <summary>
        /// Created by the constructor as a GestorPaquete; every method forwards to it, passing the
        /// context it has just opened.
        /// </summary>
        private readonly IGestorPaquete _GestorPaquete;
        /// <summary>
        /// Used by every method except ejecutaSSISTransferenciaSucursal and
        /// ejecutaSSISConfirmaTransferencia.
        /// </summary>
        private readonly string _CadenaConexion;
        /// <summary>
        /// Used only by the two transfer methods.
        /// </summary>
        private readonly string _CadenaConexionCentral;
        /// <summary>
        /// Both connection strings are captured here once, so later calls on this instance keep
        /// using these values.
        /// </summary>
        public PaquetesManager()
        {
            _GestorPaquete = new GestorPaquete();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
            _CadenaConexionCentral = ConexionBDCOI.CadenaConexionCentral();
        }

        public string ejecutaSSISAccesos(string usuario, int pcodPerfil, bool perfil = false)
        {
            // The using block disposes the context after the gestor's result is returned, and also
            // when the call throws; nothing is caught here, so exceptions propagate unchanged.
            using (EVNETECEntities cx = new EVNETECEntities(_CadenaConexion))
            {
                return _GestorPaquete.ejecutaSSISAccesos(usuario, pcodPerfil, perfil, cx);
            }
        }

        public string ejecutaSSISPersonal(string usuario)
        {
            using (EVNETECEntities cx = new EVNETECEntities(_CadenaConexion))
            {
                return _GestorPaquete.ejecutaSSISPersonal(usuario, cx);
            }
        }

        public string ejecutaSSISDescuento(string codigo)
        {
            using (EVNETECEntities cx = new EVNETECEntities(_CadenaConexion))
            {
                return _GestorPaquete.ejecutaSSISDescuento(codigo, cx);
            }
        }

        /// <summary>
        /// Each call gets a fresh context, so no tracked entities carry over from earlier calls.
        /// </summary>
        public string ejecutaSSISPedidosCentral()
        {
            using (EVNETECEntities cx = new EVNETECEntities(_CadenaConexion))
            {
                // The context is created outside the try, so a failure while constructing it still
                // propagates; only exceptions from the gestor call become the returned message.
                try
                {
                    return _GestorPaquete.ejecutaSSISPedidosCentral(cx);
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    // The message travels in the same string as a normal result, so callers must
                    // inspect the text to tell a failure from a success.
                    return error;
                }

            }
        }

        /// <summary>
        /// Same guarded pattern as ejecutaSSISPedidosCentral: any exception from the gestor is
        /// returned as its message text.
        /// </summary>
        public string EjecutaAlmecenPedidosSSIS(string pCodSucursal)
        {
            using (EVNETECEntities cx = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    return _GestorPaquete.EjecutaAlmecenPedidosSSIS(pCodSucursal, cx);
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    return error;
                }

            }
        }

        /// <summary>
        /// Guarded the same way, so a failure comes back as the exception message rather than as a
        /// thrown exception.
        /// </summary>
        public string EjecutaConfirmaPedidosCentralSSIS(string pCodSucursal)
        {
            using (EVNETECEntities cx = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    return _GestorPaquete.EjecutaConfirmaPedidosCentralSSIS(pCodSucursal, cx);
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    return error;
                }

            }
        }

        public string ejecutaSSISTransferenciaSucursal(string SucEnvia, string SucRecibe, int numTransf)
        {
            // Opened on the central connection string rather than the local one, unlike most
            // methods here.
            using (EVNETECEntities cx = new EVNETECEntities(_CadenaConexionCentral))
            {
                try
                {
                    return _GestorPaquete.ejecutaSSISTransferenciaSucursal(SucEnvia, SucRecibe, numTransf, cx);
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    return error;
                }
            }
        }

        public string ejecutaSSISConfirmaTransferencia(string SucEnvia, string SucRecibe, int numTransf)
        {
            using (EVNETECEntities cx = new EVNETECEntities(_CadenaConexionCentral))
            {
                try
                {
                    // Also runs against the central database, with the same three arguments as the
                    // transfer call.
                    return _GestorPaquete.ejecutaSSISConfirmaTransferencia(SucEnvia, SucRecibe, numTransf, cx);
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    // Unlike the other guarded methods, this returns a fixed text, and the
                    // exception message is not passed on to the caller.
                    return "ERROR EJECUCION PAQUETE";
                }
            }
        }

        /// <summary>
        /// Unguarded: any exception from the gestor reaches the caller after the context is
        /// disposed.
        /// </summary>
        public string ejecutaSSISDosificacion(string sucursal)
        {
            using (EVNETECEntities cx = new EVNETECEntities(_CadenaConexion))
            {
                return _GestorPaquete.ejecutaSSISDosificacion(sucursal, cx);
            }
        }
        public string ejecutaSSISDosificacionSucursal()
        {
            using (EVNETECEntities cx = new EVNETECEntities(_CadenaConexion))
            {
                return _GestorPaquete.ejecutaSSISDosificacionSucursal(cx);
            }
        }

        public string ejecutaSSISUsuariosServidores()
        {
            using (EVNETECEntities cx = new EVNETECEntities(_CadenaConexion))
            {
                return _GestorPaquete.ejecutaSSISUsuariosServidores(cx);
            }
        }

        public string ejecutaSSISLoginActCentral(string codigo)
        {
            using (EVNETECEntities cx = new EVNETECEntities(_CadenaConexion))
            {
                return _GestorPaquete.ejecutaSSISLoginActCentral(codigo, cx);
            }
        }

        public string ejecutaSSISTextoPieFactura()
        {
            using (EVNETECEntities cx = new EVNETECEntities(_CadenaConexion))
            {
                return _GestorPaquete.ejecutaSSISTextoPieFactura(cx);
            }
        }

        /// <summary>
        /// The cliente flag is passed through to the gestor without any change.
        /// </summary>
        public string ejecutaSSISActCuentaCentral(string codigo, bool cliente)
        {
            using (EVNETECEntities cx = new EVNETECEntities(_CadenaConexion))
            {
                return _GestorPaquete.ejecutaSSISActCuentaCentral(codigo, cliente, cx);
            }
        }

        /// <summary>
        /// Guarded: a failure returns the exception message as the result.
        /// </summary>
        public string ejecutaSSISEventosVariables(int numEvento)
        {
            using (EVNETECEntities cx = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    return _GestorPaquete.ejecutaSSISEventosVariables(numEvento, cx);
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    return error;
                }

            }
        }

        /// <summary>
        /// Both codes are passed straight through; any exception from the gestor comes back as its
        /// message text.
        /// </summary>
        public string ejecutaActivaDesativaDosificacionSSIS(string psucursal, string pDosificacion)
        {
            using (EVNETECEntities cx = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    return _GestorPaquete.ejecutaActivaDesativaDosificacionSSIS(psucursal, pDosificacion, cx);
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    return error;
                }

            }
        }

    }
}
