/*
 * Wraps shift-closing operations for a branch behind methods that each open their own
 * EVNETECEntities context on the connection string read once in the constructor. Most methods hand
 * that context to the IGestorCierreTurno instance and, when anything throws, return a fallback
 * value instead of the exception: 0, null, false or 1 January 2000. The two insert paths work on
 * the context themselves. One numbers and saves a CierreTurno inside a database transaction while
 * flagging the matching closed cashier rows. The other sends the DTO as JSON to a stored
 * procedure. Calls share no state beyond the two fields.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Soltenix.Gestor.Managers
{
    public class CierreTurnoManager
    {
        /// <summary>
        /// Created in the constructor as a GestorCierreTurno; each delegating method passes it the
        /// context it has just opened, and that context is disposed when the method returns.
        /// </summary>
        private IGestorCierreTurno _GestorCierreTurno;
        private string _CadenaConexion;

        public CierreTurnoManager()
        {
            _GestorCierreTurno = new GestorCierreTurno();
            _CadenaConexion = Soltenix.Comun.Utils.ConexionBDCOI.CadenaConexion();
        }

        /// <summary>
        /// Obtiene el rango de numero de factura Maximo o minimo de cada cajero.
        /// </summary>
        public int FacturaMaxMinCajeros(String pCodSucursal, DateTime pFecha, bool pTurno, Boolean pMax)
        {
            // The context lives only for this call; because the catch also returns 0, a result of
            // 0 can mean either a stored value of 0 or a failure.
            using (EVNETECEntities Context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    return _GestorCierreTurno.FacturaMaxMinCajeros(pCodSucursal, pFecha, pTurno, pMax, Context);
                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    return 0;
                }

            }
        }
        /// <summary>
        /// Métodos que obtiene las ventas del sitema por cajero. Total de ventas por moneda
        /// </summary>
        public TotalVentasSistemaCajeroDto TotalVentasSistemaCajeros(String pCodSucursal, DateTime pFecha, bool pManual, bool pTurno)
        {
            using (EVNETECEntities Context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    return _GestorCierreTurno.TotalVentasSistemaCajeros(pCodSucursal, pFecha, pManual, pTurno, Context);
                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    // A null result stands for any exception raised while querying; the message
                    // kept in error goes nowhere, so callers must check for null before reading
                    // the DTO.
                    return null;
                }

            }
        }

        /// <summary>
        /// Métodos que obtiene las ventas del sitema por cajero. Total de ventas por moneda
        /// </summary>
        public TotalVentasSistemaCajeroDto TotalVentasSistemaCajerosMoneda(String pCodSucursal, DateTime pFecha, bool pMoneda, bool pTurno)
        {
            using (EVNETECEntities Context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    return _GestorCierreTurno.TotalVentasSistemaCajerosMoneda(pCodSucursal, pFecha, pMoneda, pTurno, Context);
                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    return null;
                }

            }
        }


        /// <summary>
        /// Métodos que obtiene las ventas del sitema clasificado: Gravada5, Gravada10, ExentaGravada5, ExentaGravada10
        /// </summary>
        public TotalVentasSistemaCajeroDto TotalVentasCajerosClasificado(String pCodSucursal, DateTime pFecha, String pTipo, bool pTurno)
        {
            using (EVNETECEntities Context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    return _GestorCierreTurno.TotalVentasCajerosClasificado(pCodSucursal, pFecha, pTipo, pTurno, Context);
                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    return null;
                }

            }
        }


        /// <summary>
        /// Métodos que obtiene el numero de fracturas de empresa de venta de productos(Supermecado, Gift Shop)
        /// </summary>
        public TotalVentasSistemaCajeroDto NroFacturasEmpresaProductoFactura(String pCodSucursal, bool pTurno, DateTime pFecha)
        {
            using (EVNETECEntities Context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    return _GestorCierreTurno.NroFacturasEmpresaProductoFactura(pCodSucursal, pTurno, pFecha, Context);
                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    return null;
                }

            }
        }


        public List<EventoPorFechaPedidoDto> ObtieneEventoPorFechaPedido()
        {
            using (EVNETECEntities Context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    return _GestorCierreTurno.ObtieneEventoPorFechaPedido(Context);
                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    return null;
                }

            }
        }


        /// <summary>
        /// Método que verifica todos los cajeros se deben cerrar antes de proceder a realizar el cierre de un turno seleccionado.
        /// </summary>
        public List<VerificaCajerosCerradosParaCierreTurnoDto> VerificaCajerosCerradosParaCierreTurno(bool pTurno, string pCodSucursal)
        {
            using (EVNETECEntities Context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    return _GestorCierreTurno.VerificaCajerosCerradosParaCierreTurno(pTurno, pCodSucursal, Context);
                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    return null;
                }

            }
        }

        public DateTime ObtenerFcehaCierreTurno(bool pTurno, string pCodSucursal)
        {
            using (EVNETECEntities Context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    return _GestorCierreTurno.ObtenerFechaCierreTurno(pTurno, pCodSucursal, Context);
                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    // Fallback when the lookup throws; the string reads as day 1, month 1 of 2000
                    // whether the current culture puts day or month first, so the fallback does
                    // not depend on thread culture.
                    return Convert.ToDateTime("01/01/2000");
                }

            }
        }

        public RecCierreTurnoDto DatosParaReconstruccionCierreTurno(bool pTurno, string pCodSucursal, DateTime pFecha)
        {
            using (EVNETECEntities Context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    return _GestorCierreTurno.DatosParaReconstruccionCierreTurno(pTurno, pCodSucursal, pFecha, Context);
                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    return null;
                }

            }
        }


        public bool InsertCierreTurno(CierreTurno pCierreTurno)
        {
            using (EVNETECEntities context = new EVNETECEntities(_CadenaConexion))
            {
                // The counter update, the cashier flags and the new CierreTurno row all go out in
                // one SaveChanges inside this transaction, so they are committed or rolled back
                // together.
                using (var dbContextTransact = context.Database.BeginTransaction())
                {
                    try
                    {
                        // First throws when no NumeroDocumento row has Variable equal to
                        // NRO_CIERRE_TURNO after trimming, which ends in the catch and a false
                        // result.
                        var numeroDocumento = context.NumeroDocumento.First(c => c.Variable.Trim() == "NRO_CIERRE_TURNO");
                        // The next shift number is the stored counter plus one: with Actual at 41,
                        // the close gets NroTurno 42 and the counter is left at 42.
                        var num = numeroDocumento.Actual + 1;
                        pCierreTurno.NroTurno = num;
                        numeroDocumento.Actual = num;

                        // Picks cashier rows with the same shift flag whose FechaHora falls on the
                        // same calendar day as the close (TruncateTime drops the time, so a row
                        // stamped in the evening still matches a Fecha at midnight) and that are
                        // closed, inactive and not yet part of a shift close.
                        var cajeros = context.Cajeros.Where(c => c.Turno == pCierreTurno.Turno && DbFunctions.TruncateTime(c.FechaHora) == DbFunctions.TruncateTime(pCierreTurno.Fecha) && c.CierreTurno == false && c.Activo == false && c.Cerrado == true).ToList();
                        foreach (var item in cajeros)
                        {
                            // Because the query above requires CierreTurno to be false, rows
                            // flagged here are not picked up by a later close of the same shift
                            // and day.
                            item.CierreTurno = true;
                        }

                        context.CierreTurno.Add(pCierreTurno);
                        context.SaveChanges();
                        dbContextTransact.Commit();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        var error = ex.Message;
                        // Rolling back also discards the counter increment, so a failed attempt
                        // does not use up a shift number.
                        dbContextTransact.Rollback();
                        return false;
                    }

                }
            }
        }


        public bool InsertCierreTurnoJson(CierreTurnoDto pCierreTurnoDto)
        {
            using (EVNETECEntities context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // The whole DTO travels to the procedure as one JSON string in @pEntidad, with
                    // option 1 fixed in @pOpciones.
                    var entidadJson = Soltenix.Comun.Json.SerializarJson.Serializar(pCierreTurnoDto);

                    string Sql = "  EXEC  [SOLTENIX].[spCierreTurnoInsertUpdate]  @pEntidad, @pOpciones";

                    var Param1 = new System.Data.SqlClient.SqlParameter("@pEntidad", entidadJson);
                    var Param2 = new System.Data.SqlClient.SqlParameter("@pOpciones", 1);
                    object[] param = { Param1, Param2 };

                    var Data = context.Database.SqlQuery<ResultadoDto>(Sql, param);

                    // The query runs when FirstOrDefault enumerates it; if the procedure returns
                    // no row, result is null and reading Success throws, which reaches the catch.
                    // A Success of 0 maps to true and any other value to false.
                    var result = Data.FirstOrDefault();
                    if (result.Success == 0)
                    {
                        return true;
                    }
                    else { return false; }


                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    // Unlike the other methods, this one does not hide failures: it throws a new
                    // Exception that carries only the message, without the original exception or
                    // its stack trace.
                    throw new Exception(ex.Message);

                }
            }
        }

        /// <summary>
        /// Obtener Cajeros abiertos para cierre de caja automatico
        /// </summary>
        public List<CajerosParaCierreDeCajaDto> ObtenerCajerosParaCierreTurno(DateTime pfecha, bool pTurno, string pCodSucursal)
        {
            using (EVNETECEntities Context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Returns null on any exception, so an empty list and a failed query look
                    // different to the caller.
                    return _GestorCierreTurno.ObtenerCajerosParaCierreTurno(pfecha, pTurno, pCodSucursal, Context);
                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    return null;
                }

            }
        }

        /// <summary>
        /// Verifica cajeros sin cierre de caja finalizada
        /// </summary>
        public bool VerificaCajerosSinCierreCaja(DateTime pfecha, bool pTurno, string pCodSucursal)
        {
            using (EVNETECEntities Context = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    return _GestorCierreTurno.VerificaCajerosSinCierreCaja(pfecha, pTurno, pCodSucursal, Context);
                }
                catch (Exception ex)
                {
                    var error = ex.Message;
                    // false is returned both when the gestor answers false and when the check
                    // throws.
                    return false;
                }

            }
        }



    }
}
