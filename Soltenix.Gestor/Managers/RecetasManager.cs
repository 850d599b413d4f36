/*
 * Serves recipe (receta) data through two parallel sets of operations. The *Central methods call
 * the gestor's Central variants or run SOLTENIX stored procedures with raw SQL, sending either a
 * JSON payload or a bare product code. The other methods read and write RecetasDetalle and
 * RecetasHistorial through Entity Framework or the gestor's generic variants. Every public method
 * opens its own EVNETECEntities context from the connection string read in the constructor and
 * disposes it before returning. Stored-procedure calls read the first ResultadoDto row and treat
 * Success equal to 0 as success. Failure handling differs per method: null, false, the exception
 * message, or a rethrow.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.Remoting;

using Newtonsoft.Json;
using Soltenix.Comun.Json;

namespace Soltenix.Gestor.Managers
{
    public class RecetasManager
    {
        /// <summary>
        /// Assigned only in the constructor, so one RecetasManager reuses the same gestors and
        /// connection string across all its calls.
        /// </summary>
        IGestorRecetas _GestorRecetas;
        IGestorConfig _GestorConfig;
        string _CadenaConexion;
        public RecetasManager()
        {
            _GestorRecetas = new GestorRecetas();
            _GestorConfig = new GestorConfig();
            _CadenaConexion = Soltenix.Comun.Utils.ConexionBDCOI.CadenaConexion();
        }

        /// <summary>
        /// Like the next two methods, a pass-through with no catch: gestor exceptions reach the
        /// caller, and the context is disposed as soon as the result is returned.
        /// </summary>
        public List<StockProductoDto> ObtieneProductosRecetasCentral(string pArticulo, bool pTipoConsulta)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                return _GestorRecetas.ObtieneProductosRecetasCentral(pArticulo, pTipoConsulta, contexto);
            }
        }

        public List<InsumosParaRecetaDto> ObtieneInsumosParaRecetaCentral(string pArticulo, bool pActivo)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                return _GestorRecetas.ObtieneInsumosParaRecetaCentral(pArticulo, pActivo, contexto);
            }
        }

        public List<RecetasDePorductosDto> RecetasDeProductosCentral(string pCodProducto1, string pCodProducto2)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                return _GestorRecetas.RecetasDeProductosCentral(pCodProducto1, pCodProducto2, contexto);
            }
        }

        public List<StockProductoDto> ObtieneProductosCentral(string pCodProducto)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<StockProductoDto> vLista = _GestorRecetas.ObtieneProductosCentral(pCodProducto, contexto);
                    return vLista;
                }
                catch (Exception ex)
                {
                    string vMensaje = ex.Message;
                    // Null signals any failure, so callers must check for it; the message is kept
                    // only in a local.
                    return null;
                }
            }
        }

        public List<RecetasHistorialDto> ObtieneHistorialRecetasDeProductoCentral(string pCodProducto, string pFecha)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<RecetasHistorialDto> vLista = _GestorRecetas.ObtieneHistorialRecetasDeProductoCentral(pCodProducto, pFecha, contexto);
                    return vLista;
                }
                catch (Exception ex)
                {
                    string vMensaje = ex.Message;
                    return null;
                }
            }
        }

        public List<RecetasDePorductosDto> BusquedaRecetasDeProductosCentral(string pCodProducto, string pArticulo, string pInsumo, string pCodSapInsumo, string pCodSapProducto)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // ToList materializes the result while the context is still open, before the
                    // using block disposes it.
                    List<RecetasDePorductosDto> vLista = _GestorRecetas.BusquedaRecetasDeProductosCentral(pCodProducto, pArticulo, pInsumo, pCodSapInsumo, pCodSapProducto, contexto).ToList();
                    
                    return vLista;
                }
                catch (Exception ex)
                {
                    string vMensaje = ex.Message;
                    return null;
                }
            }
        }

        public List<ProductosConRectaDto> ProductosConRecetaListCentral(bool pActivo)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<ProductosConRectaDto> vLista = _GestorRecetas.ProductosConRecetaListCentral(pActivo, contexto).ToList();
                    return vLista;
                }
                catch (Exception ex)
                {
                    string vMensaje = ex.Message;
                    return null;
                }
            }
        }

        public bool DeleteRecetasDetalleCentral(string pCodProducto)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    string vSentenciaQuery = "EXEC [SOLTENIX].[spRecetasDetalleInsertUpdate] @pEntidad, @pOpciones";

                    SqlParameter vSqlPaarmetroEntidad = new SqlParameter("@pEntidad", pCodProducto);
                    SqlParameter vSqlParametroOpcion = new SqlParameter("@pOpciones", 3);

                    object[] vSqlParametrosCompletos = new object[] { vSqlPaarmetroEntidad, vSqlParametroOpcion };
                   
                    // SqlQuery maps result columns to ResultadoDto by name; First needs at least
                    // one row, otherwise it throws and the catch below rethrows.
                    var vResultadoDeSP = contexto.Database.SqlQuery<ResultadoDto>(vSentenciaQuery, vSqlParametrosCompletos).First();
                    if (vResultadoDeSP.Success == 0)
                        return true;
                    else
                        return false;
                }
                catch(Exception ex)
                {
                    // Rethrown with the same message and the original as inner exception, so a
                    // database failure reaches callers as an exception, not as false.
                    throw new Exception(ex.Message, ex);
                }
            }
        }

        public Boolean VerificaProductoConRecetaCentral(string pCodProducto)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    string vSentenciaQuery = "EXEC [SOLTENIX].[spRecetasDetalleConsultas] @pOpciones, @pActivo, @pBusqueda";

                    SqlParameter vSqlPaarmetroOpciones = new SqlParameter("@pOpciones", 1);
                    SqlParameter vSqlParametroActivo = new SqlParameter("@pActivo", false);
                    SqlParameter vSqlPaarmetroCodProducto = new SqlParameter("@pBusqueda", pCodProducto);

                    object[] vSqlPaarmetrosConsulta = new object[] { vSqlPaarmetroOpciones, vSqlParametroActivo, vSqlPaarmetroCodProducto };                
                    var vResultadoDeSP = contexto.Database.SqlQuery<ResultadoDto>(vSentenciaQuery, vSqlPaarmetrosConsulta).First();
                    if (vResultadoDeSP.Success == 0)
                        return true;
                    else
                        return false;
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Sends the whole detail list as one JSON string with option 1. Returns "OK" on Success 0,
        /// otherwise the procedure's MensajeError. The try also covers serialization and opening
        /// the context, so every failure comes back as a message string. Callers must therefore
        /// compare the result with "OK".
        /// </summary>
        public string InsertaRecetaCentral(List<RecetasDetalleDto> pRecetasDetalle)
        {
            try
            {
                using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
                {
                    string vSentenciaQuery = "EXEC [SOLTENIX].[spRecetasDetalleInsertUpdate] @pEntidad, @pOpciones";

                    SqlParameter vSqlParametroEntidad = new SqlParameter("@pEntidad", SerializarJson.Serializar(pRecetasDetalle));
                    SqlParameter vSqlParametroOpcion = new SqlParameter("@pOpciones", 1);

                    object[] vSqlParametrosCompletos = new object[] { vSqlParametroEntidad, vSqlParametroOpcion };

                    var vResultadoDeSP = contexto.Database.SqlQuery<ResultadoDto>(vSentenciaQuery, vSqlParametrosCompletos).First();
                    if (vResultadoDeSP.Success == 0)
                        return "OK";
                    else
                        return vResultadoDeSP.MensajeError;
                }
            }
            catch (Exception ex)
            {
                string vMensaje = ex.Message;
                return vMensaje;
            }
        }

        /// <summary>
        /// Same procedure with option 2 and the JSON list. There is no catch here, so database
        /// errors propagate, while a non-zero Success returns false.
        /// </summary>
        public bool ActualizaRecetasDetalleCentral(List<RecetasDetalleDto> pRecetasDetalleDtos)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                string vSentenciaQuery = "EXEC [SOLTENIX].[spRecetasDetalleInsertUpdate] @pEntidad, @pOpciones";

                SqlParameter vSqlParametroEntidad = new SqlParameter("@pEntidad", SerializarJson.Serializar(pRecetasDetalleDtos));
                SqlParameter vSqlParametroOpcion = new SqlParameter("@pOpciones", 2);

                object[] vSqlParametrosCompletos = new object[] { vSqlParametroEntidad, vSqlParametroOpcion };

                var vResultadoDeSP = contexto.Database.SqlQuery<ResultadoDto>(vSentenciaQuery, vSqlParametrosCompletos).First();
                if (vResultadoDeSP.Success == 0)
                    return true;
                else
                    return false;
            }
        }
        
        /// <summary>
        /// Generic gestor variants, instantiated here with the concrete DTO types; as in the
        /// Central pass-throughs, exceptions are not caught.
        /// </summary>
        public List<StockProductoDto> ObtieneProductosRecetas(string pArticulo, bool pTipoConsulta)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                return _GestorRecetas.ObtieneProductosRecetas<StockProductoDto>(pArticulo, pTipoConsulta, contexto);
            }
        }

        public List<InsumosParaRecetaDto> ObtieneInsumosParaReceta(string pArticulo, bool pActivo)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                return _GestorRecetas.ObtieneInsumosParaReceta<InsumosParaRecetaDto>(pArticulo, pActivo, contexto);
            }
        }

        public List<RecetasDePorductosDto> RecetasDeProductos(string pCodProducto1, string pCodProducto2)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                return _GestorRecetas.RecetasDeProductos<RecetasDePorductosDto>(pCodProducto1, pCodProducto2, contexto);
            }
        }

        public bool DeleteRecetasDetalle(string pCodProducto)
        {
            using(EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                using (var vTransaccion = contexto.Database.BeginTransaction())
                {
                    try
                    {
                        // Removes every row found for the product, so the whole recipe goes.
                        // If none exists, nothing is removed and the method returns true.
                        var vRecetaDetalle = contexto.RecetasDetalle.Where(r => r.CodProducto == pCodProducto).ToList();
                        
                        contexto.RecetasDetalle.RemoveRange(vRecetaDetalle);
                        contexto.SaveChanges();
                        vTransaccion.Commit();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        string vMensaje = ex.Message;
                        // No Commit has run on this path; disposing the transaction at the end of
                        // its using block leaves the removal unapplied.
                        return false;
                    }
                }
            }
        }
        
        /// <summary>
        /// Maps each DTO to a RecetasDetalle entity, copying only CodProducto, CodInsumo,
        /// CodUsuario and Cantidad. All of them are inserted with one SaveChanges inside a
        /// transaction. Unlike ActualizaRecetasDetalle, it leaves existing rows for the product in
        /// place. Returns "OK", or the exception message after a rollback.
        /// </summary>
        public string InsertaReceta(List<RecetasDetalleDto> pRecetasDetalle)
        {
            using(EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                using(var vTransaccion = contexto.Database.BeginTransaction())
                {
                    try
                    {
                        List<RecetasDetalle> vListaInsert = new List<RecetasDetalle>();
                        foreach(RecetasDetalleDto regRecetaDetalles in pRecetasDetalle)
                        {
                            vListaInsert.Add(new RecetasDetalle {
                                CodProducto = regRecetaDetalles.CodProducto,
                                CodInsumo = regRecetaDetalles.CodInsumo,
                                CodUsuario = regRecetaDetalles.CodUsuario,
                                Cantidad = regRecetaDetalles.Cantidad
                            });
                        }

                        contexto.RecetasDetalle.AddRange(vListaInsert);
                        contexto.SaveChanges();
                        vTransaccion.Commit();
                        return "OK";
                    }
                    catch(Exception ex)
                    {
                        vTransaccion.Rollback();
                        string vMensaje = ex.Message;
                        return vMensaje;
                    }
                }
            }
        }

        /// <summary>
        /// True when at least one RecetasDetalle row exists for the product. If the query throws,
        /// it also returns true, so a failed check reads the same as a product that has a recipe.
        /// </summary>
        public bool VerificaProductoConReceta(string pCodProducto)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var vProducto = contexto.RecetasDetalle.Where(r => r.CodProducto == pCodProducto).FirstOrDefault();
                    if (vProducto != null)
                        return true;
                    else
                        return false;
                }
                catch(Exception ex)
                {
                    string vMensaje = ex.Message;
                    return true;
                }
            }
        }

        /// <summary>
        /// StockProductoDto here is the method's own type parameter, chosen by the caller and
        /// forwarded to the gestor; null on any failure.
        /// </summary>
        public List<StockProductoDto> ObtieneProductos<StockProductoDto>(string pCodProducto)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<StockProductoDto> vLista = _GestorRecetas.ObtieneProductos<StockProductoDto>(pCodProducto, contexto);
                    return vLista;
                }
                catch (Exception ex)
                {
                    string vMensaje = ex.Message;
                    return null;
                }
            }
        }

        public List<RecetasHistorialDto> ObtieneHistorialRecetasDeProducto(string pCodProducto, string pFecha)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Generic gestor call closed over the concrete RecetasHistorialDto; pFecha is
                    // passed on as a string without parsing here.
                    List<RecetasHistorialDto> vLista = _GestorRecetas.ObtieneHistorialRecetasDeProducto<RecetasHistorialDto>(pCodProducto, pFecha, contexto);
                    return vLista;
                }
                catch (Exception ex)
                {
                    string vMensaje = ex.Message;
                    return null;
                }
            }

        }

        /// <summary>
        /// Replaces a product's recipe and archives the old one in a single transaction. The
        /// product code comes from the first distinct CodProducto in the input, so an empty list
        /// throws at First and the method returns false. With mixed products, only the first
        /// product's old rows are removed, while every input row is inserted. Example: stored
        /// (P,I1,2),(P,I2,1) and input (P,I1,3) end as one detail row (P,I1,3) plus two history
        /// rows for I1 and I2.
        /// </summary>
        public bool ActualizaRecetasDetalle(List<RecetasDetalleDto> pRecetasDetalleDtos)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                using (var vTransaccion = contexto.Database.BeginTransaction())
                {
                    try
                    {
                        var vCodProducto = pRecetasDetalleDtos.Select(r => r.CodProducto).Distinct().First();
                        // Loaded into a list before RemoveRange so the same entities can still be
                        // read below to build the history rows.
                        var vRegistrosBorrar = contexto.RecetasDetalle.Where(r => r.CodProducto == vCodProducto).ToList();
                        contexto.RecetasDetalle.RemoveRange(vRegistrosBorrar);

                        List<RecetasDetalle> vListaInsert = new List<RecetasDetalle>();
                        foreach (RecetasDetalleDto regRecetaDetalles in pRecetasDetalleDtos)
                        {
                            vListaInsert.Add(new RecetasDetalle
                            {
                                CodProducto = regRecetaDetalles.CodProducto,
                                CodInsumo = regRecetaDetalles.CodInsumo,
                                CodUsuario = regRecetaDetalles.CodUsuario,
                                Cantidad = regRecetaDetalles.Cantidad
                            });
                        }
                        contexto.RecetasDetalle.AddRange(vListaInsert);

                        // Server date read once through the config gestor, so every history row
                        // written by this update shares the same Fecha.
                        var Fecha = _GestorConfig.FechaServidor(contexto);
                        List<RecetasHistorial> vListaHistorial = new List<RecetasHistorial>();
                        // History comes from the removed rows, meaning the recipe as it stood
                        // before this update, not from the new input.
                        foreach (RecetasDetalle regRecetaDetalles in vRegistrosBorrar)
                        {
                            vListaHistorial.Add(new RecetasHistorial
                            {
                                CodProducto = regRecetaDetalles.CodProducto,
                                CodInsumo = regRecetaDetalles.CodInsumo,
                                CodUsuario = regRecetaDetalles.CodUsuario,
                                Cantidad = regRecetaDetalles.Cantidad,
                                Fecha = Fecha
                            });
                        }
                        contexto.RecetasHistorial.AddRange(vListaHistorial);

                        // Removal, insertion and history are written by one SaveChanges and
                        // committed together; any failure rolls all three back.
                        contexto.SaveChanges();
                        vTransaccion.Commit();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        vTransaccion.Rollback();
                        string vMensaje = ex.Message;
                        return false;
                    }
                }
            }
        }
        
        public List<RecetasDePorductosDto> BusquedaRecetasDeProductos<RecetasDePorductosDto>(string pCodProducto, string pArticulo, string pInsumo, string pCodSapInsumo, string pCodSapProducto)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // The type argument is the method's own parameter, forwarded to the gestor;
                    // ToList runs before the context is disposed.
                    List<RecetasDePorductosDto> vLista = _GestorRecetas.BusquedaRecetasDeProductos<RecetasDePorductosDto>(pCodProducto, pArticulo, pInsumo, pCodSapInsumo, pCodSapProducto, contexto).ToList();
                    return vLista;
                }
                catch (Exception ex)
                {
                    string vMensaje = ex.Message;
                    return null;
                }
            }
        }

        public List<ProductosConRectaDto> ProductosConRecetaList(bool pActivo)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Non-Central counterpart of ProductosConRecetaListCentral, with the same
                    // materialize-then-dispose order and null on failure.
                    List<ProductosConRectaDto> vLista = _GestorRecetas.ProductosConRecetaList(pActivo, contexto).ToList();
                    return vLista;
                }
                catch (Exception ex)
                {
                    string vMensaje = ex.Message;
                    return null;
                }
            }
        }
    }
}
