/*
 * Handles puntos de venta. Filtering goes through the punto de venta gestor, and the
 * insert-or-update edits the PuntoDeVenta set directly in a transaction. A second overload exposes
 * the list as a DataTable. Most methods open their own context from the connection string read in
 * the constructor, but the integer-returning ObtenerCodigoPuntoVenta uses a context the caller
 * supplies. Read failures are written with Trace.TraceError and returned as null; a failed save
 * returns the message text.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos.Arboles;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Soltenix.Gestor.Managers
{
    public class PuntoVentaManager
    {
        private readonly IGestorPuntoVenta gestorPuntoVenta;
        private readonly string _CadenaConexion;

        public PuntoVentaManager()
        {
            gestorPuntoVenta = new GestorPuntoVenta();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        /// <summary>
        /// The caller owns this context and its lifetime: nothing here opens or disposes one, and
        /// exceptions are not caught.
        /// </summary>
        public int ObtenerCodigoPuntoVenta(EVNETECEntities contexto)
        {
            return gestorPuntoVenta.ObtenerCodigo(contexto);
        }

        public List<PuntoDeVentaDto> FiltroPuntoVenta(string pDescripcion, bool pBuscaPuntoVenta)
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    return gestorPuntoVenta.FiltroDatos<PuntoDeVentaDto>(pDescripcion, pBuscaPuntoVenta, contexto);
                }
                catch (Exception ex)
                {
                    // The full exception, stack trace included, goes to the trace listeners, while
                    // the caller only sees null.
                    System.Diagnostics.Trace.TraceError(ex.ToString());
                    return null;
                }


            }
        }

        /// <summary>Inserta/Actualiza datos de Punto de Venta</summary>
        public string InsertaUpdatePuntoVenta(string pCodPuntoVenta, string pDescripcion, bool pActivo)
        {
            using (var contexto = new EVNETECEntities( _CadenaConexion))
            {
                using (var transaccion = contexto.Database.BeginTransaction())
                {
                    try
                    {
                        // A second row with the same code makes SingleOrDefault throw, which rolls
                        // the save back and returns the message.
                        var registro = contexto.PuntoDeVenta.Where(pv => pv.CodPuntoDeVenta == pCodPuntoVenta).SingleOrDefault();
                        if (registro == null)
                        {
                            contexto.PuntoDeVenta.Add(
                                new PuntoDeVenta
                                {
                                    CodPuntoDeVenta = pCodPuntoVenta,
                                    Descripcion = pDescripcion,
                                    Activo = pActivo
                                }
                            );
                        }

                        else
                        {
                            registro.Activo = pActivo;
                            registro.Descripcion = pDescripcion;
                            registro.CodPuntoDeVenta = pCodPuntoVenta;
                        }

                        contexto.SaveChanges();
                        transaccion.Commit();
                        return "OK";
                    }
                    catch (Exception ex)
                    {
                        var mensaje = ex.Message;
                        transaccion.Rollback();
                        transaccion.Dispose();
                        return mensaje;
                    }
                }
            }
        }

        /// <summary>Obtiene datos para obtener el codigo de Punto de Venta </summary>
        public DataTable ObtenerCodigoPuntoVenta()
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Makes the same gestor call as FiltroPuntoVenta with fixed arguments, an
                    // empty description and true, then turns the resulting list into a DataTable
                    // through UtilFunciones.
                    var tFiloPuntoVenta = gestorPuntoVenta.FiltroDatos<PuntoDeVentaDto>("", true, contexto);

                    DataTable tFiloPuntoVentaDatable = UtilFunciones.ConvertirListaDataTable(tFiloPuntoVenta);

                    return tFiloPuntoVentaDatable;
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.TraceError(ex.ToString());
                    return null;
                }
            }
        }

    }
}
