/*
 * Wraps the stock gestor for stock products, the central stock catalogue, price changes and online
 * promotions, and also writes some stock records directly through Entity Framework or stored
 * procedures. Every public method opens its own EVNETECEntities context from the connection string
 * read at construction and disposes it before returning, so no context or transaction outlives a
 * call. Callers need no set-up beyond creating the manager. Most read methods swallow exceptions
 * and return null or false, the write methods return "OK" or an error message, and the online
 * promotion methods let exceptions reach the caller.
 */
using System;
using System.Linq;
using Soltenix.Gestor.Negocio;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using Soltenix.Comun.Json;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;


namespace Soltenix.Gestor.Managers
{
    public class StockManager
    {
        /// <summary>
        /// Gestor that runs the queries; each call receives the context the manager has just opened
        /// rather than holding one of its own.
        /// </summary>
        private IGestorStock _GestorStock;

        /// <summary>
        /// Read once in the constructor; every later context is built from this value, so a changed
        /// connection setting is only seen by a newly created manager.
        /// </summary>
        private string _CadenaConexion;

        public StockManager()
        {
            _GestorStock = new GestorStock();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }


        /// <summary>
        /// Returns the table built by the gestor, or null when the gestor throws, so callers must
        /// treat null as a failed read.
        /// </summary>
        public DataTable ObtenerProductosPadreCentral()
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    DataTable lstprods = _GestorStock.ObtenerProductosPadreCentral(bd);

                    return lstprods;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;

                    return null;
                }
            }
        }


        /// <summary>
        /// T is chosen by the caller and handed straight to the gestor, which decides how rows map
        /// onto it; pBusqueda is passed through unchanged. Any exception yields null instead of a
        /// list.
        /// </summary>
        public List<T> FiltrarDatosStockCentral<T>(String pDescripcion, bool pBusqueda)
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {

                     List<T> lstprods = _GestorStock.FiltrarDatosStockCentral<T>(pDescripcion, pBusqueda, bd);

                    return lstprods; 

                }
                catch (Exception ex)
                {
                    string error = ex.Message;

                    return null;
                }
            }
        }

        /// <summary>
        /// Passes the code and the three level numbers to the gestor unchanged and returns its code
        /// text, or null if the lookup throws.
        /// </summary>
        public string ObtieneCodigoStockCentral(string pCodigo, int pNivel1, int pNivel2, int pNivel3)
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    string codigo = _GestorStock.ObtieneCodigoStockCentral(pCodigo, pNivel1, pNivel2, pNivel3, bd);

                    return codigo;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;

                    return null;
                }
            }
        }


        /// <summary>
        /// StockLista here is a method type parameter that hides any class of that name, so the
        /// element type is whatever the caller supplies. Any exception gives null.
        /// </summary>
        public List<StockLista> ObtenerListaStockCentral<StockLista>()
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<StockLista> lstprods = _GestorStock.ObtenerListaStockCentral<StockLista>(bd);

                    return lstprods;
                }   
                catch (Exception ex)
                {
                    string error = ex.Message;

                    return null;
                }
            }
        }

        
        /// <summary>
        /// Any exception from the gestor is turned into a null result rather than an empty list.
        /// </summary>
        public List<ProductosBusquedaDto> ObtenerProductosBusqueda()
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<ProductosBusquedaDto> lstprods = _GestorStock.ObtenerProductosBusqueda(bd);
                    return lstprods;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    return null;
                }
            }
        }


        /// <summary>
        /// Answers whether a central stock record exists for the code by reusing the central filter
        /// with pBusqueda false and inspecting only its first row.
        /// </summary>
        public bool VerificaCodigoExisteCentral(string pCodigo)
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<StockProductoDto> lstProductos = _GestorStock.FiltrarDatosStockCentral<StockProductoDto>(pCodigo, false, bd);

                    if (lstProductos != null)
                    {
                        // An empty list makes First throw, and the catch below turns that into
                        // false, the same answer as a null list.
                        StockProductoDto productoDto = lstProductos.First();

                        // Only an Articulo equal to the empty string counts as missing; any other
                        // value on the first row means the code exists.
                        if (productoDto.Articulo != "")
                            return true;
                        else
                            return false;
                    }
                    else
                    { return false; }                    
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    return false;
                }
            }
        }

        /// <summary>
        /// Saves a central stock product through a stored procedure and returns "OK" or the text
        /// describing why it did not.
        /// </summary>
        public string InsertUpdateStockProductoCentral(StockProductoDto pStockDto, bool pCostoDeEnvio)
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // The procedure receives the whole DTO as one JSON argument, so a property
                    // added to StockProductoDto reaches it through the serializer without a new
                    // parameter here.
                    string strQuery = "  EXEC  [SOLTENIX].[spStockProductoInsertUpdate]  @pEntidad, @pOpciones";

                    string jsonEntidad = SerializarJson.Serializar(pStockDto);

                    SqlParameter param1 = new SqlParameter("@pEntidad", jsonEntidad);

                    // The options value is fixed at 1 for every call from this method.
                    SqlParameter param2 = new SqlParameter("@pOpciones", 1);

                    var results = bd.Database.SqlQuery<ResultadoDto>(strQuery, param1, param2).ToList();

                    var result = results.FirstOrDefault();

                    // A Success of 0 is the procedure's success signal; any other value returns
                    // its MensajeError. If the procedure returns no rows, result is null, this
                    // line throws, and the catch returns that exception's message instead.
                    if (result.Success == 0)
                    {
                        return "OK";
                    }
                    else
                    {
                        return result.MensajeError;
                    }
                }
                catch (Exception ex)
                {
                    string error = ex.Message;

                    // The exception message itself becomes the return value, so callers compare
                    // against "OK" rather than checking for null.
                    return error;
                }
            }
        }


        #region Operaciones para todos los tipos de restaurantes Sucursal


        /// <summary>
        /// StockProductoDto is a type parameter here and hides the DTO class inside this method;
        /// the caller's type argument decides the element type. Returns null on any exception.
        /// </summary>
        public List<StockProductoDto> FiltrarDatosStock<StockProductoDto>(String pDescripcion, bool pBusqueda)
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<StockProductoDto> lstprods = _GestorStock.FiltrarDatosStock<StockProductoDto>(pDescripcion, pBusqueda, bd);

                    return lstprods;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    
                    return null;
                }
            }
        }

        /// <summary>
        /// The description goes to the gestor together with the new context, and any exception
        /// produces null.
        /// </summary>
        public List<StockProductoDto> ObtenerDatosStockProdFinal<StockProductoDto>(String pDescripcion)
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<StockProductoDto> lstprods = _GestorStock.ObtenerDatosStockProdFinal<StockProductoDto>(pDescripcion, bd);

                    return lstprods;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    return null;
                }
            }
        }


        /// <summary>
        /// Local stock list; as with the central variant, the type parameter named StockLista
        /// stands for whatever element type the caller picks.
        /// </summary>
        public List<StockLista> ObtenerListaStock<StockLista>()
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<StockLista> lstprods = _GestorStock.ObtenerListaStock<StockLista>(bd);

                    return lstprods;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Local counterpart of ObtieneCodigoStockCentral, returning null when the gestor throws.
        /// </summary>
        public string ObtieneCodigoStock(string pCodigo, int pNivel1, int pNivel2, int pNivel3)
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    string codigo = _GestorStock.ObtieneCodigoStock(pCodigo, pNivel1, pNivel2, pNivel3, bd);
                    return codigo;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Local counterpart of VerificaCodigoExisteCentral, filtering with pBusqueda false and
        /// checking the first row.
        /// </summary>
        public bool VerificaCodigoExiste(string pCodigo)
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Here StockProductoDto is the concrete class, since this method is not
                    // generic. If the gestor returns a null list, FirstOrDefault throws and the
                    // catch answers false; an empty list gives null and the else branch answers
                    // false.
                    StockProductoDto productoDto = _GestorStock.FiltrarDatosStock<StockProductoDto>(pCodigo, false, bd).FirstOrDefault();
                    if (productoDto != null)
                    {
                        // As in the central check, only an Articulo equal to the empty string is
                        // treated as no product.
                        if (productoDto.Articulo != "")
                            return true;
                        else
                            return false;
                    }
                    else
                    {
                        return false;
                    }                  
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    return false;
                }
            }
        }

        #endregion


        #region Cambios precios

        /// <summary>
        /// Returns the gestor's price-change table, or null on failure.
        /// </summary>
        public DataTable ObtenerProductosParaCambioPrecio()
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    DataTable lstprods = _GestorStock.ObtenerProductosParaCambioPrecio(bd);

                    return lstprods;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;

                    return null;
                }
            }
        }


        public DataTable ObtenerProductosPadre()
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    DataTable lstprods = _GestorStock.ObtenerProductosPadre(bd);

                    return lstprods;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;

                    return null;
                }
            }
        }

        /// <summary>
        /// All three codes are passed through unchanged; null signals that the gestor threw.
        /// </summary>
        public DataTable ProductosPrecios(string pCodProducto1, string pCodProducto2, string pCodProductoPadre)
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    DataTable dt = _GestorStock.ProductosPrecios(pCodProducto1, pCodProducto2, pCodProductoPadre, bd);
                    return dt;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;
                    return null;
                }
            }
        }

        #endregion


        #region Python

        /// <summary>
        /// Returns null on failure, like the other read methods in this class.
        /// </summary>
        public List<StockProductoDto> ObtenerProductosConReceta()
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<StockProductoDto> result = _GestorStock.ObtenerProductosConReceta(bd);

                    return result;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;

                    return null;
                }
            }
        }

        /// <summary>
        /// StockLista is again a type parameter, not necessarily the model of that name; null on
        /// any exception.
        /// </summary>
        public List<StockLista> ObtenerStockProdVales<StockLista>()
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<StockLista> lstprods = _GestorStock.ObtenerStockProdVales<StockLista>(bd);

                    return lstprods;
                }
                catch (Exception ex)
                {
                    string error = ex.Message;

                    return null;
                }
            }
        }


        /// <summary>
        /// Unlike the read methods above, failures are rethrown wrapped in a new Exception carrying
        /// the same message, with the original as inner exception, so callers must catch rather
        /// than test for null.
        /// </summary>
        public List<ProductosPromocionOnlineListDto> ProductosPromocionOnlineList()
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    List<ProductosPromocionOnlineListDto> result = _GestorStock.ProductosPromocionOnlineList(bd);

                    return result;
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message, ex);
                }
            }
        }


        /// <summary>
        /// Hands the caller's DataTable to the gestor unchanged; errors propagate wrapped, as in
        /// ProductosPromocionOnlineList.
        /// </summary>
        public ResultadoDto ProductosOnlineCantidadPromocion(DataTable pDt)
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    ResultadoDto result =  _GestorStock.ProductosOnlineCantidadPromocion(pDt, bd);

                    return result;
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message, ex);
                }
            }
        }

        #endregion

        /// <summary>
        /// Inserts or updates one stock product in a transaction and, when requested, records its
        /// code in the WC_PROD_COSTO configuration row; returns "OK" or the exception message.
        /// </summary>
        public string InsertUpdateStockProducto(StockProductoDto pStockDto, bool pCostoDeEnvio)
        {
            using (var bd = new EVNETECEntities(_CadenaConexion))
            {
                // The transaction covers both the product row and the configuration row, so a
                // failure in either leaves neither changed.
                using (var dbContextTransaction = bd.Database.BeginTransaction())
                {
                    try
                    {
                        // SingleOrDefault throws when more than one row shares the code, which
                        // ends in the rollback below.
                        var stock = bd.StockProducto.Where(pv => pv.CodProducto == pStockDto.CodProducto).SingleOrDefault();

                        if (stock == null)
                        {
                            bd.StockProducto.Add(new StockProducto()
                            {
                                CodProducto = pStockDto.CodProducto,
                                Articulo = pStockDto.Articulo,
                                Activo = pStockDto.Activo,
                                CodProductoPadre = pStockDto.CodProductoPadre,
                                CodSap = pStockDto.CodSap,
                                CodUnidad = pStockDto.CodUnidad,
                                Extra = pStockDto.Extra,
                                Refrigerio = pStockDto.Refrigerio,
                                CantidadReferencia = pStockDto.CantidadReferencia,
                                Precio = pStockDto.Precio
                            });
                        }
                        else
                        {
                            // Every listed column is overwritten from the DTO, null or default
                            // values included; CodProducto is reassigned with the value it was
                            // matched on.
                            stock.CodProducto = pStockDto.CodProducto;
                            stock.Articulo = pStockDto.Articulo;
                            stock.Activo = pStockDto.Activo;
                            stock.CodProductoPadre = pStockDto.CodProductoPadre;
                            stock.CodSap = pStockDto.CodSap;
                            stock.CodUnidad = pStockDto.CodUnidad;
                            stock.Extra = pStockDto.Extra;
                            stock.Refrigerio = pStockDto.Refrigerio;
                            stock.CantidadReferencia = pStockDto.CantidadReferencia;
                            stock.Precio = pStockDto.Precio;
                            
                        }

                        //aqui hacemos update a costo de envio
                        Config conf = bd.Config.First(x => x.Variable == "WC_PROD_COSTO");
                        // The WC_PROD_COSTO row must exist, because First above throws otherwise
                        // and the whole save is rolled back. Its Valor changes only when
                        // pCostoDeEnvio is true and the code has exactly six characters: "123456"
                        // is stored, "12345" leaves the old value. With pCostoDeEnvio false the
                        // length check is skipped, so a null code does not fail here.
                        if (pCostoDeEnvio && pStockDto.CodProducto.Length == 6)
                            conf.Valor = pStockDto.CodProducto;

                        // Product and configuration changes go to the database in this single
                        // call, before the commit makes them permanent.
                        bd.SaveChanges();

                        dbContextTransaction.Commit();

                        return "OK";
                    }
                    catch (Exception ex)
                    {
                        string error = ex.Message;

                        // Undoes whatever SaveChanges had already written inside the transaction
                        // before the message is returned.
                        dbContextTransaction.Rollback();

                        dbContextTransaction.Dispose();

                        return error;
                    }
                }
            }
        }


        /// <summary>
        /// Updates only the Precio of existing products, all in one transaction, and returns "OK"
        /// or the exception message.
        /// </summary>
        public string UpdateStockProductoPrecio(List<StockProductoDto> pStockDto)
        {
            using (var bd = new EVNETECEntities(_CadenaConexion))
            {
                using (var dbContextTransaction = bd.Database.BeginTransaction())
                {
                    try
                    {
                        foreach (var item in pStockDto)
                        {
                            // One query per item; a code with no row leaves stock null, the next
                            // line throws, and the rollback discards every price in the list, not
                            // just that one.
                            var stock = bd.StockProducto.Where(pv => pv.CodProducto == item.CodProducto).SingleOrDefault();

                            stock.Precio = item.Precio;
                        }

                        // Nothing is written until after the loop, so prices are saved together or
                        // not at all; an empty list saves nothing and still returns "OK".
                        bd.SaveChanges();

                        dbContextTransaction.Commit();

                        return "OK";
                    }
                    catch (Exception ex)
                    {
                        string error = ex.Message;

                        dbContextTransaction.Rollback();

                        dbContextTransaction.Dispose();

                        return error;
                    }
                }
            }
        }

        /// <summary>
        /// Sends the whole list as JSON to the stored procedure along with the caller's options
        /// value and returns the first result row.
        /// </summary>
        public ResultadoDto InsertUpdateProductosOnline(List<ProductosPromocionOnlineDto> pProductosPromocionOnlineDtos, int pOpciones)
        {
            using (EVNETECEntities bd = new EVNETECEntities(_CadenaConexion))
            {
                var strQuery = string.Empty;

                var jsonEntidad = SerializarJson.Serializar(pProductosPromocionOnlineDtos);

                strQuery = "exec [SOLTENIX].[spInsertUpdateProductosPromocionOnline] @nvcEntidad, @intOpciones";

                var param1 = new SqlParameter("@nvcEntidad", jsonEntidad);
                var param2 = new SqlParameter("@intOpciones", pOpciones);

                // There is no try here, so SQL errors, and First on an empty result, reach the
                // caller as exceptions.
                var results = bd.Database.SqlQuery<ResultadoDto>(strQuery, param1, param2).First();

                return results;
            }
        }
    }
}
