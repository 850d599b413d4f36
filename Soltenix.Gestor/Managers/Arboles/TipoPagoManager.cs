/*
 * Manages payment types. Every public method except ObtenerCodigo opens its own EVNETECEntities
 * context from the connection string read in the constructor. Code lookup and filtering go through
 * an IGestorTipoPago instance, listing reads the TipoPagos set directly, and saving inserts or
 * updates one row inside a transaction. Read failures return null, while the save returns "OK" or
 * the exception message.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces.Configuracion;
using Soltenix.Gestor.Negocio.Configuracion;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Configuracion;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Soltenix.Gestor.Managers.Arboles
{
    public class TipoPagoManager
    {
        readonly IGestorTipoPago _GestorTipoPago;
        readonly string _CadenaConexion;

        public TipoPagoManager()
        {
            _GestorTipoPago = new GestorTipoPago();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        /// <summary>
        /// Unlike the other methods, it uses the caller's context, so the caller owns its lifetime
        /// and any open transaction.
        /// </summary>
        public Int32 ObtenerCodigo(EVNETECEntities contexto)
        {
            return _GestorTipoPago.ObtenerCodigo(contexto);
        }

        public List<TipoPagoLista> ObtenerListaTipoPago()
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<TipoPagoLista> datos = new List<TipoPagoLista>();
                    // Loads the whole TipoPagos set into memory, then copies only the id, name and
                    // deferred-payment flag; Activo is not carried into the list.
                    foreach (var item in contexto.TipoPagos.ToList())
                    {
                        datos.Add(new TipoPagoLista() { TipoPagoId = item.TipoPagoId, Nombre = item.Nombre, PagoDiferido = item.PagoDiferido });
                    }
                    return datos;
                }
                catch (Exception ex)
                {
                    // The message is dropped, and callers receive null instead of an empty list.
                    var error = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Metodo para filtar el tipo de pago
        /// </summary>
        /// <returns></returns>
        public List<TipoPagoDto> FiltrarDatosTipoPago<TipoPagoDto>(string pDescripcion, bool pBuscaPuntoVenta)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // The filter is delegated to the gestor together with the description text and
                    // the point-of-sale flag.
                    var datos = _GestorTipoPago.FistrarDatosTipoPago<TipoPagoDto>(pDescripcion, pBuscaPuntoVenta, contexto);
                    return datos;
                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Metodo para guardar o editar
        /// </summary>
        /// <param name="pIdTipoPago"></param>
        /// <param name="pDescripcion"></param>
        /// <param name="pActivo"></param>
        /// <param name="pPagoDiferido"></param>
        /// <returns></returns>
        public string InsertaUpdateTipoPago(string pIdTipoPago, string pDescripcion, bool pActivo, bool pPagoDiferido)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                using (var dbContextTransaction = contexto.Database.BeginTransaction())
                {
                    try
                    {
                        // A non-numeric id throws FormatException inside the try and is returned
                        // as the error text, while a null string converts to 0.
                        Int32 vIdTIpoPago = Convert.ToInt32(pIdTipoPago);

                        // The numeric id is the only key, so saving twice with the same id updates
                        // the first row instead of adding a second.
                        TipoPagos vTipoPago = contexto.TipoPagos.Where(tp => tp.TipoPagoId == vIdTIpoPago).SingleOrDefault();
                        if (vTipoPago == null)
                        {
                            // The caller supplies the new id, not the database.
                            contexto.TipoPagos.Add(new TipoPagos { TipoPagoId = vIdTIpoPago, Nombre = pDescripcion, Activo = pActivo, PagoDiferido = pPagoDiferido });

                        }
                        else
                        {
                            // On update, all three editable fields are overwritten with the given
                            // values.
                            vTipoPago.Activo = pActivo;
                            vTipoPago.Nombre = pDescripcion;
                            vTipoPago.PagoDiferido = pPagoDiferido;
                        }
                        contexto.SaveChanges();
                        dbContextTransaction.Commit();

                        return "OK";
                    }
                    catch (Exception ex)
                    {
                        var error = ex.Message;
                        // Rolls back the transaction and returns the exception message as the
                        // result.
                        dbContextTransaction.Rollback();
                        dbContextTransaction.Dispose();
                        return error;
                    }
                }
            }
        }
    }
}
