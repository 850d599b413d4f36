/*
 * Gives callers delivery-order database operations without handing them a database context. The
 * constructor reads the connection string once, and each method opens its own EVNETECEntities
 * context from it and disposes it before returning. One method marks a delivery's attention
 * history as invoiced inside an explicit transaction; the other passes a priority lookup to the
 * delivery business layer. Both turn any exception into a false result instead of letting it reach
 * the caller.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using System;
using System.Linq;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Managers 
{
    public class DeliveryManager
    {
        #region CONSTRUCTOR
        public DeliveryManager()
        {
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
            _GestorDelivery = new GestorDelivery();
        }
        #endregion

        #region VARIABLES
        private IGestorDelivery _GestorDelivery;
        private readonly string _CadenaConexion;
        #endregion

        #region RECUPERACION/POBLADO/CREACION/COPIA| MODELO-TABLA

        /// <summary>
        /// Funcion que actualiza al guardar el ticket la tabla del historial de los productos del delivery
        /// Los llevara todos a faturado ya que el facturado de la mesa salientes lotodos estaba formado por todos los delivery
        /// </summary>
        /// <param name="pDelivery">el numero de delivery</param>
        /// <returns></returns>
        public bool ModificaFacturadoHistorialDelivery(int pDelivery)
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                using (var transaccion = contexto.Database.BeginTransaction())
                {
                    try
                    {
                        // ToList loads every history row of the delivery so each can be flagged;
                        // with no matching rows nothing changes, yet the method still commits and
                        // returns true.
                        var historial = contexto.HistorialAtencionDelivery.Where(c => c.Delivery == pDelivery).ToList();

                        if (historial.Count>0)
                        {
                            foreach (var historialPisos in historial)
                            {
                                historialPisos.Facturado = true;
                            }
                        }

                        contexto.SaveChanges();
                        transaccion.Commit();

                        return true;
                    }
                    catch (Exception ex)
                    {
                        var error = ex.Message;
                        // Rollback undoes anything already written in this transaction; the caller
                        // sees only false, since the exception message is not passed on.
                        transaccion.Rollback();
                        return false;
                    }
                }
            }


        }

        public bool ObtenerPrioridadParaDelivery(int pNumDelivery)
        { 
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var valorPrioridadMesa = _GestorDelivery.ObtenerPrioridadParaDelivery(pNumDelivery, contexto);
                    return valorPrioridadMesa;
                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    // False means either that the business layer answered false or that it threw,
                    // so callers cannot tell the two cases apart.
                    return false;
                }
            }
        }
        #endregion
    }
}
