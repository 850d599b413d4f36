/*
 * Reads and writes released vouchers. Each public method opens its own EVNETECEntities context on
 * a connection string read once in the constructor. It then either passes that context to an
 * IGestorVales query or changes the ValesLiberados, ValesLiberadosVigentes and related tables
 * itself. Writes that touch several rows run in one database transaction. They report back either
 * as a string ("OK" or the exception message) or as a ResultadoDto, where the results built here
 * use Success 0 for done, 1 for a refused void and -2 for an exception. Vouchers are written to
 * ValesLiberados and ValesLiberadosVigentes together. Voids and redemption moves then remove rows
 * from, or add rows back to, ValesLiberadosVigentes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Modelos;
using Soltenix.Comun.Utils;
using Soltenix.Comun.Json;
using Soltenix.Poco.Modelos.Vales;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos.Sfe;

namespace Soltenix.Gestor.Managers
{
    /// <summary>
    /// Keeps no per-call state: both fields are set once in the constructor, and every method
    /// creates and disposes its own context, so one instance can serve many calls in turn.
    /// </summary>
    public class ValesLiberadoManager
    {
        /// <summary>
        /// Receives each method's context as its last argument, so its reads share that method's
        /// connection and, in AnulaVales and GuardarLogAuditoria, that method's open transaction.
        /// </summary>
        private readonly IGestorVales _gestorVales;
        /// <summary>
        /// Read once when the manager is built and reused for every context this class opens.
        /// </summary>
        private string _CadenaConexion;

        /// <summary>
        /// Builds the concrete GestorVales directly, so no other IGestorVales can be supplied
        /// through this constructor.
        /// </summary>
        public ValesLiberadoManager()
        {
            _gestorVales = new GestorVales();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        /// <summary>
        /// The lookups from here on pass their codes straight to the gestor; the context only lives
        /// for that call and is disposed before the result reaches the caller.
        /// </summary>
        public bool ExisteSerieProducto(string CodCliente, string CodReferencia)
        {
            using (EVNETECEntities _entities = new EVNETECEntities(_CadenaConexion))
            {
                return _gestorVales.ExisteSerieProducto(CodCliente, CodReferencia, _entities);
            }
        }

        public bool ExisteSerieValor(string CodCliente, string CodReferencia)
        {
            using (EVNETECEntities _entities = new EVNETECEntities(_CadenaConexion))
            {
                return _gestorVales.ExisteSerieValor(CodCliente, CodReferencia, _entities);
            }
        }

        public bool ExisteCliente(string CodCliente, string CodReferencia)
        {
            using (EVNETECEntities _entities = new EVNETECEntities(_CadenaConexion))
            {
                return _gestorVales.ExisteCliente(CodCliente, CodReferencia, _entities);
            }
        }

        /// <summary>
        /// Returns the gestor's int exactly as given; this method substitutes no default when
        /// nothing matches.
        /// </summary>
        public int ObtieneUltimoLiberadoProd(string CodCliente, string CodReferencia)
        {
            using (EVNETECEntities _entities = new EVNETECEntities(_CadenaConexion))
            {
                return _gestorVales.ObtieneUltimoLiberadoProd(CodCliente, CodReferencia, _entities);
            }
        }

        public int ObtieneUltimoLiberadoValor(string CodCliente, string CodReferencia)
        {
            using (EVNETECEntities _entities = new EVNETECEntities(_CadenaConexion))
            {
                return _gestorVales.ObtieneUltimoLiberadoValor(CodCliente, CodReferencia, _entities);
            }
        }

        /// <summary>
        /// Any failure is rethrown as a plain Exception with the same message and the original kept
        /// as InnerException, so the cause can still be inspected.
        /// </summary>
        public decimal ObtieneNumLiberado()
        {
            using (EVNETECEntities _entities = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    return _gestorVales.ObtieneNumLiberado(_entities);
                }
                catch (System.Exception ex)
                {
                    throw new Exception(ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Saves a release in one transaction. Every voucher DTO becomes one row in
        /// ValesLiberadosVigentes and one in ValesLiberados, every product DTO becomes one row in
        /// ValesProductos, and an optional discount is written by stored procedure. Returns "OK"
        /// after commit, otherwise the exception message after rollback. For example, a null
        /// product list throws inside the try and comes back as its message with nothing saved.
        /// </summary>
        public string InsertValesLiberados(List<ValeLiberadoDto> pvalesLiberadoDtos, List<ValeProductoDto> pvalesProductoDtos, ValesLiberadosDescuentoDto pValesLiberadosDescuentoDto = null)
        {
            using (EVNETECEntities _entities = new EVNETECEntities(_CadenaConexion))
            {
                // One transaction covers both the entity inserts and the discount procedure, so a
                // failure in either leaves none of the release stored.
                using (var transaction = _entities.Database.BeginTransaction())
                {
                    try
                    {
                        // New vouchers always start unredeemed: Canjeado false, NumCanje 0,
                        // IdFactur 0 and an empty CodSucursal, whatever the DTO carries.
                        foreach (var VALE in  pvalesLiberadoDtos)
                        {
                            _entities.ValesLiberadosVigentes.Add(new ValesLiberadosVigentes
                            {
                                CodReferencia = VALE.CodReferencia,
                                CodVale = VALE.CodVale,
                                CodTipoVale = VALE.CodTipoVale,
                                CodCliente = VALE.CodCliente,
                                NumLiberado = VALE.NumLiberado,
                                Valor = VALE.Valor,
                                FechaInicio = VALE.FechaInicio,
                                FechaExpiracion = VALE.FechaExpiracion,
                                Autorizado = VALE.Autorizado,
                                Anulado = VALE.Anulado,
                                Canjeado = false,
                                NumCanje = 0,
                                CodUsuario = VALE.CodUsuario,
                                IdFactur = 0,
                                CodSucursal = "",
                                Observacion = VALE.Observacion,
                                CodValeQr = VALE.CodValeQr,
                                FacturaRespaldo = VALE.FacturaRespaldo
                            });
                        }
                        // The same values are written again to ValesLiberados, so each voucher
                        // appears in both tables with identical fields.
                        foreach (var VALE in pvalesLiberadoDtos)
                        {
                            _entities.ValesLiberados.Add(new ValesLiberados
                            {
                                CodReferencia = VALE.CodReferencia,
                                CodVale = VALE.CodVale,
                                CodTipoVale = VALE.CodTipoVale,
                                CodCliente = VALE.CodCliente,
                                NumLiberado = VALE.NumLiberado,
                                Valor = VALE.Valor,
                                FechaInicio = VALE.FechaInicio,
                                FechaExpiracion = VALE.FechaExpiracion,
                                Autorizado = VALE.Autorizado,
                                Anulado = VALE.Anulado,
                                Canjeado = false,
                                NumCanje = 0,
                                CodUsuario = VALE.CodUsuario,
                                IdFactur = 0,
                                CodSucursal = "",
                                Observacion = VALE.Observacion,
                                CodValeQr = VALE.CodValeQr,
                                FacturaRespaldo = VALE.FacturaRespaldo
                            });
                        }

                        // Product lines are keyed by CodReferencia, CodVale and CodCliente, copied
                        // as given from each product DTO together with its quantity.
                        foreach (var PRODUCTOS in pvalesProductoDtos)
                        {
                            _entities.ValesProductos.Add(new ValesProductos
                            {
                                CodReferencia = PRODUCTOS.CodReferencia,
                                CodVale = PRODUCTOS.CodVale,
                                CodCliente = PRODUCTOS.CodCliente,
                                CodProducto = PRODUCTOS.CodProducto,
                                Cantidad = PRODUCTOS.Cantidad
                            });
                        }

                        // A null DTO, or a MontoDescuento of zero or less, skips the discount step
                        // entirely.
                        if (pValesLiberadosDescuentoDto != null)
                        {
                            if (pValesLiberadosDescuentoDto.MontoDescuento > 0)
                            {
                                // The whole DTO travels as one JSON string in @pEntidad, so the
                                // stored procedure reads its fields from that text.
                                string entidadesValesLiberadosDescuentoDtoJson = SerializarJson.Serializar(pValesLiberadosDescuentoDto);

                                string vSql = "  EXEC  [SOLTENIX].[spInsertUpdateValesLiberadosDescuentos]  @pEntidad";
                                SqlParameter ventidadesValesLiberadosDescuentoDtoParameter = new SqlParameter("@pEntidad", entidadesValesLiberadosDescuentoDtoJson);
                                // ToList runs the procedure at once on the context's connection
                                // inside the open transaction, before SaveChanges sends the
                                // voucher inserts. An exception from it aborts the release, and
                                // the rollback below undoes whatever it wrote.
                                List<ResultadoDto> vResultList = _entities.Database.SqlQuery<ResultadoDto>(vSql, ventidadesValesLiberadosDescuentoDtoParameter).ToList();
                                ResultadoDto resultado = vResultList.FirstOrDefault();
                            }
                        }
                        // All tracked inserts reach the database in this single SaveChanges; a
                        // failure here is caught, rolled back and returned as its message.
                        _entities.SaveChanges();
                        transaction.Commit();
                        return "OK";
                    }
                    catch (Exception ex)
                    {
                        transaction.Rollback();
                        string MensajeError = ex.Message;
                        return MensajeError;
                    }
                }
            }
        }

        /// <summary>
        /// Sends the lot DTO as JSON, together with pOpciones, to the stored procedure and returns
        /// its first result row, or null when it returns none. No explicit transaction is opened.
        /// Any exception becomes a ResultadoDto with Success -2, an empty Data and the exception
        /// message.
        /// </summary>
        public ResultadoDto ValesLiberadosLotesInsertUpdate(EntidadesValesLiberadosLotesDto pEntidadesValesLiberadosLotesDto, int pOpciones)
        {
            using (EVNETECEntities _entities = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    string entidadesValesLiberadosLotesDtoJson = SerializarJson.Serializar(pEntidadesValesLiberadosLotesDto);

                    string vSql = "  EXEC  [SOLTENIX].[spValesLiberadosLotesInsertUpdate]  @pEntidad, @pOpciones";
                    SqlParameter ventidadesValesLiberadosLotesDtoParameter = new SqlParameter("@pEntidad", entidadesValesLiberadosLotesDtoJson);
                    SqlParameter vOpcionesParameter = new SqlParameter("@pOpciones", pOpciones);
                    List<ResultadoDto> vResultList = _entities.Database.SqlQuery<ResultadoDto>(vSql, ventidadesValesLiberadosLotesDtoParameter, vOpcionesParameter).ToList();
                    ResultadoDto resultado = vResultList.FirstOrDefault();
                    return resultado;
                }
                catch (System.Exception ex)
                {
                    string MensajeError = ex.Message;
                    return new ResultadoDto()
                    {
                        Data = string.Empty,
                        MensajeError = MensajeError,
                        Success = -2
                    };
                }
            }
        }

        /// <summary>
        /// The type parameter is declared with the same name as the DTO class, so inside this
        /// method that name means whatever element type the caller supplies. It is passed to the
        /// gestor unchanged. The other generic pass-through methods below follow the same pattern.
        /// </summary>
        public List<ValeLiberadoProductoQrDto> CargaValeProd<ValeLiberadoProductoQrDto>(string CodCliente, string CodReferencia)
        {
            using (EVNETECEntities _entities = new EVNETECEntities(_CadenaConexion))
            {
                return _gestorVales.CargaValeProd<ValeLiberadoProductoQrDto>(CodCliente, CodReferencia, _entities);
            }
        }

        public List<ValeLiberadoProductoQrDto> CargaValeValor<ValeLiberadoProductoQrDto>(string CodCliente, string CodReferencia)
        {
            using (EVNETECEntities _entities = new EVNETECEntities(_CadenaConexion))
            {
                return _gestorVales.CargaValeValor<ValeLiberadoProductoQrDto>(CodCliente, CodReferencia, _entities);
            }
        }

        public List<ValeLiberadoProductoQrDto> ObtieneReimpreValeProd<ValeLiberadoProductoQrDto>(string CodCliente, string NumLiberador)
        {
            using (EVNETECEntities _entities = new EVNETECEntities(_CadenaConexion))
            {
                return _gestorVales.ObtieneReimpreValeProd<ValeLiberadoProductoQrDto>(CodCliente, NumLiberador, _entities);
            }
        }

        public List<ValeLiberadoProductoQrDto> ObtieneReimpreValeValor<ValeLiberadoProductoQrDto>(string CodCliente, string NumLiberador)
        {
            using (EVNETECEntities _entities = new EVNETECEntities(_CadenaConexion))
            {
                return _gestorVales.ObtieneReimpreValeValor<ValeLiberadoProductoQrDto>(CodCliente, NumLiberador, _entities);
            }
        }

        /// <summary>
        /// The date range and the three filters reach the gestor exactly as given; this method only
        /// scopes the context around the call.
        /// </summary>
        public List<ValeProductoDto> ObtenerProductosValesLiberados<ValeProductoDto>(DateTime Inicio, DateTime Fin, string Referencia, string CodCli, int NumLib)
        {
            using (EVNETECEntities _entities = new EVNETECEntities(_CadenaConexion))
            {
                return _gestorVales.ObtenerProductosValesLiberados<ValeProductoDto>(Inicio, Fin, Referencia, CodCli, NumLib, _entities);
            }
        }

        public List<ValeLiberadoProductoQrDto> ObtenerFechaInicioValeProdAll<ValeLiberadoProductoQrDto>(string CodCli)
        {
            using (EVNETECEntities _entities = new EVNETECEntities(_CadenaConexion))
            {
                return _gestorVales.ObtenerFechaInicioValeProdAll<ValeLiberadoProductoQrDto>(CodCli, _entities);
            }
        }

        public List<ValeLiberadoProductoQrDto> ObtenerFechaInicioValeValorAll<ValeLiberadoProductoQrDto>(string CodCli)
        {
            using (EVNETECEntities _entities = new EVNETECEntities(_CadenaConexion))
            {
                return _gestorVales.ObtenerFechaInicioValeValorAll<ValeLiberadoProductoQrDto>(CodCli, _entities);
            }
        }

        public List<ValeLiberadoProductoQrDto> ObtenerFechaInicioValeProd<ValeLiberadoProductoQrDto>(string CodCli)
        {
            using (EVNETECEntities _entities = new EVNETECEntities(_CadenaConexion))
            {
                return _gestorVales.ObtenerFechaInicioValeProd<ValeLiberadoProductoQrDto>(CodCli, _entities);
            }
        }

        public List<ValeLiberadoProductoQrDto> ObtenerFechaInicioValeValor<ValeLiberadoProductoQrDto>(string CodCli)
        {
            using (EVNETECEntities _entities = new EVNETECEntities(_CadenaConexion))
            {
                return _gestorVales.ObtenerFechaInicioValeValor<ValeLiberadoProductoQrDto>(CodCli, _entities);
            }
        }

        /// <summary>
        /// filtroProd is forwarded unchanged, so which vouchers it selects is decided entirely by
        /// the gestor.
        /// </summary>
        public List<ValesLiberadoVigenteDto> ObtenerListaClientesVigente<ValesLiberadoVigenteDto>(bool filtroProd)
        {
            using (EVNETECEntities _entities = new EVNETECEntities(_CadenaConexion))
            {
                return _gestorVales.ObtenerListaClientesVigente<ValesLiberadoVigenteDto>(filtroProd, _entities);
            }
        }

        /// <summary>
        /// Both redemption checks return the gestor's bool for the given client, series and voucher
        /// number; the context is closed before the answer returns.
        /// </summary>
        public bool VerificaCanjeSerie(string CodCliente, string CodReferencia, int vale)
        {
            using (EVNETECEntities _entities = new EVNETECEntities(_CadenaConexion))
            {
                return _gestorVales.VerificaCanjeSerie(CodCliente, CodReferencia, vale, _entities);
            }
        }

        public bool VerificaCanjeClie(string CodCliente, string CodReferencia, int vale)
        {
            using (EVNETECEntities _entities = new EVNETECEntities(_CadenaConexion))
            {
                return _gestorVales.VerificaCanjeClie(CodCliente, CodReferencia, vale, _entities);
            }
        }

        /// <summary>
        /// Moves a recorded redemption from one product voucher (CodVale, Serie) to another
        /// (NewCodVale, NewSerie). It logs the change, frees the old voucher and puts it back in
        /// ValesLiberadosVigentes, then gives the new voucher the old one's redemption number,
        /// invoice and branch and removes it from ValesLiberadosVigentes. Only SucurActual "00"
        /// performs the move; any other value commits an empty transaction and still returns "OK".
        /// </summary>
        public string UpdateModificaVale(int numCanje, DateTime fecha, string Sucursal, int CodVale, string Serie, int NewCodVale, string NewSerie, string usuario, string SucurActual)
        {
            using (EVNETECEntities _entities = new EVNETECEntities(_CadenaConexion))
            {
                using (var transaction = _entities.Database.BeginTransaction())
                {
                    try
                    {
                        // Only the branch code "00" enters here; any other code reaches
                        // SaveChanges with nothing pending.
                        if (SucurActual == "00")
                        {
                            // The history row stores the old and new voucher keys, the redemption
                            // date and number and the user, stamped with the server's local time.
                            _entities.HistorialModificacionesVales.Add(new HistorialModificacionesVales
                            {
                                FechaModificacion = DateTime.Now,
                                CodValeModificado = CodVale,
                                CodReferenciaModificado = Serie,
                                CodValeNuevo = NewCodVale,
                                CodReferenciaNuevo = NewSerie,
                                FechaCanjeVale = fecha,
                                NumCanje = numCanje,
                                CodUsuarioModificacion = usuario,
                                CodSucursal = SucurActual
                            });

                            // Valor == 0 applies the same product-voucher split that
                            // DeleteValeProd uses. First throws when no voucher with this
                            // redemption number matches, which lands in the catch and rolls back
                            // the history row too.
                            var ModificaVale = _entities.ValesLiberados.Where(s => s.CodReferencia == Serie && s.NumCanje == numCanje && s.CodVale == CodVale && s.Valor == 0).First();
                            // Branch and invoice are captured before they are cleared below,
                            // because they are handed to the new voucher. IdFactur is nullable,
                            // and .Value throws if the redeemed row has none, which also aborts
                            // the move.
                            var sucursal = ModificaVale.CodSucursal;
                            var factura = ModificaVale.IdFactur.Value;
                            ModificaVale.Anulado = false;
                            ModificaVale.Canjeado = false;
                            ModificaVale.IdFactur = 0;
                            ModificaVale.CodSucursal = "";
                            ModificaVale.NumCanje = 0;

                            // This query runs in the database before SaveChanges, where the row
                            // still holds the old NumCanje, so it finds the voucher just reset in
                            // memory. Each match is copied back into ValesLiberadosVigentes as
                            // unredeemed and not voided.
                            var vales = _entities.ValesLiberados.Where(s => s.CodReferencia == Serie && s.NumCanje == numCanje && s.CodVale == CodVale && s.Valor == 0).ToList();
                            foreach (var v in vales)
                            {
                                _entities.ValesLiberadosVigentes.Add(new ValesLiberadosVigentes
                                {
                                    CodReferencia = v.CodReferencia,
                                    CodVale = v.CodVale,
                                    CodTipoVale = v.CodTipoVale,
                                    CodCliente = v.CodCliente,
                                    NumLiberado = v.NumLiberado,
                                    Valor = v.Valor,
                                    FechaInicio = v.FechaInicio,
                                    FechaExpiracion = v.FechaExpiracion,
                                    IdFactur = 0,
                                    Autorizado = v.Autorizado,
                                    Anulado = false,
                                    Canjeado = false,
                                    CodSucursal = "",
                                    Observacion = v.Observacion
                                });
                            }
                            // The new voucher is matched by series and number only. It takes the
                            // redemption number, invoice and branch captured from the old voucher,
                            // and First throws if it doesn't exist.
                            var ModificaNewVale = _entities.ValesLiberados.Where(s => s.CodReferencia == NewSerie && s.CodVale == NewCodVale && s.Valor == 0).First();
                            ModificaNewVale.Canjeado = true;
                            ModificaNewVale.NumCanje = numCanje;
                            ModificaNewVale.IdFactur = factura;
                            ModificaNewVale.CodSucursal = sucursal;

                            // Once redeemed, the new voucher's rows leave ValesLiberadosVigentes;
                            // finding none removes nothing and is not an error.
                            var valesRemove = _entities.ValesLiberadosVigentes.Where(s => s.CodReferencia == NewSerie && s.CodVale == NewCodVale && s.Valor == 0).ToList();
                            _entities.ValesLiberadosVigentes.RemoveRange(valesRemove);
                        }

                        _entities.SaveChanges();
                        transaction.Commit();
                        return "OK";
                    }
                    catch (Exception ex)
                    {
                        string MensajeError = ex.Message;
                        transaction.Rollback();
                        transaction.Dispose();
                        return MensajeError;
                    }
                }
            }
        }

        /// <summary>
        /// Voids the product vouchers listed in a DataTable with columns COD_CLIENTE,
        /// COD_REFERENCIA, COD_VALE and VALOR. Each one is marked Anulado in ValesLiberados and
        /// removed from ValesLiberadosVigentes, all in one transaction. An empty table changes
        /// nothing and returns "OK". A missing column, a value Convert.ToInt32 can't read, or a
        /// voucher that isn't found throws, rolling back the whole batch and returning the message.
        /// </summary>
        public string DeleteValeProd(DataTable dtanular)
        {
            using (EVNETECEntities _entities = new EVNETECEntities(_CadenaConexion))
            {
                using (var transaction = _entities.Database.BeginTransaction())
                {
                    try
                    {
                        var listaVales = new List<ValesLiberadoVigenteDto>();
                        // Rows are converted into DTOs first, so a malformed row fails before any
                        // voucher is touched.
                        foreach (DataRow row in dtanular.Rows)
                        {
                            var item = new ValesLiberadoVigenteDto();
                            item.CodCliente = row["COD_CLIENTE"].ToString();
                            item.CodReferencia = row["COD_REFERENCIA"].ToString();
                            item.CodVale = Convert.ToInt32(row["COD_VALE"]);
                            item.Valor = Convert.ToInt32(row["VALOR"]);

                            listaVales.Add(item);
                        }

                        foreach (var item in listaVales)
                        {
                            // Only the first matching row with Valor == 0 is marked; First throws
                            // when the voucher doesn't exist, which aborts every earlier change in
                            // the batch.
                            var especifico = _entities.ValesLiberados.Where(s => s.CodReferencia == item.CodReferencia && s.CodCliente == item.CodCliente && s.CodVale == item.CodVale && s.Valor == 0).First();

                            especifico.Anulado = true;
                        }

                        foreach (var item in listaVales)
                        {
                            // Every matching row in ValesLiberadosVigentes is removed, duplicates
                            // included; finding none is not treated as an error.
                            var valesRemove = _entities.ValesLiberadosVigentes.Where(s => s.CodReferencia == item.CodReferencia && s.CodCliente == item.CodCliente && s.CodVale == item.CodVale && s.Valor == 0).ToList();
                            _entities.ValesLiberadosVigentes.RemoveRange(valesRemove);
                        }
                        _entities.SaveChanges();
                        transaction.Commit();
                        return "OK";
                    }
                    catch (Exception ex)
                    {
                        string MensajeError = ex.Message;
                        transaction.Rollback();
                        return MensajeError;
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as DeleteValeProd for vouchers with Valor &gt; 0, with the same columns, the
        /// same all-or-nothing handling and the same "OK" or exception-message result.
        /// </summary>
        public string DeleteValeValor(DataTable dtanular)
        {
            using (EVNETECEntities _entities = new EVNETECEntities(_CadenaConexion))
            {
                using (var transaction = _entities.Database.BeginTransaction())
                {
                    try
                    {
                        var listaVales = new List<ValesLiberadoVigenteDto>();
                        foreach (DataRow row in dtanular.Rows)
                        {
                            var item = new ValesLiberadoVigenteDto();
                            item.CodCliente = row["COD_CLIENTE"].ToString();
                            item.CodReferencia = row["COD_REFERENCIA"].ToString();
                            item.CodVale = Convert.ToInt32(row["COD_VALE"]);
                            item.Valor = Convert.ToInt32(row["VALOR"]);

                            listaVales.Add(item);
                        }

                        foreach (var item in listaVales)
                        {
                            // Valor > 0 is the only difference from the product version, so a
                            // product voucher with the same keys is never matched here.
                            var especifico = _entities.ValesLiberados.Where(s => s.CodReferencia == item.CodReferencia && s.CodCliente == item.CodCliente && s.CodVale == item.CodVale && s.Valor > 0).First();
                            especifico.Anulado = true;
                        }

                        foreach (var item in listaVales)
                        {
                            var valesRemove = _entities.ValesLiberadosVigentes.Where(s => s.CodReferencia == item.CodReferencia && s.CodCliente == item.CodCliente && s.CodVale == item.CodVale && s.Valor > 0).ToList();
                            _entities.ValesLiberadosVigentes.RemoveRange(valesRemove);
                        }
                        _entities.SaveChanges();
                        transaction.Commit();
                        return "OK";
                    }
                    catch (Exception ex)
                    {
                        string MensajeError = ex.Message;
                        transaction.Rollback();
                        return MensajeError;
                    }
                }
            }
        }

        /// <summary>
        /// Sets one new expiry date on every listed voucher in both ValesLiberadosVigentes and
        /// ValesLiberados, with no Valor filter, so product and value vouchers are both covered.
        /// Each voucher must exist in both tables: the first missing one throws and the whole list
        /// is rolled back. An empty list returns "OK" without changes.
        /// </summary>
        public string ActualizaFechaexpiracion(List<RevalidacionValeDto> pRevalidacionValeDto, DateTime pFechaExpiracion)
        {
            using (EVNETECEntities _entities = new EVNETECEntities(_CadenaConexion))
            {
                using (var transaction = _entities.Database.BeginTransaction())
                {
                    try
                    {
                        foreach (var item in pRevalidacionValeDto)
                        {
                            // Only the first row matching client, series and number is changed in
                            // each table; any further duplicate keeps its old date.
                            var especifico = _entities.ValesLiberadosVigentes.Where(s => s.CodReferencia == item.CodReferencia && s.CodCliente == item.CodCliente && s.CodVale == item.CodVale).First();
                            especifico.FechaExpiracion = pFechaExpiracion;
                        }
                        foreach (var item in pRevalidacionValeDto)
                        {
                            var valesRemove = _entities.ValesLiberados.Where(s => s.CodReferencia == item.CodReferencia && s.CodCliente == item.CodCliente && s.CodVale == item.CodVale).First();
                            valesRemove.FechaExpiracion = pFechaExpiracion;
                        }
                        _entities.SaveChanges();
                        transaction.Commit();
                        return "OK";
                    }
                    catch (Exception ex)
                    {
                        string MensajeError = ex.Message;
                        transaction.Rollback();
                        return MensajeError;
                    }
                }
            }
        }
        /// <summary>
        /// Stored procedure para almacenar la respuesta de la factura emitida con Krakend.
        /// </summary>
        /// <param name="pFacturaKrakenResponseDto">Respuesta de la factura emitida</param>
        public ResultadoDto SPInsertUpdateFacturaKrakenResponse(FacturaKrakenResponseDto pFacturaKrakenResponseDto)
        {
            // Sends the response as JSON in @pFacturaEmitidaKrakenResponseDto and returns the
            // first result row, or null. Unlike the other procedure calls here, errors are thrown
            // rather than returned: a DbUpdateException comes back as a new DbUpdateException and
            // anything else as Exception, each carrying only the message.
            using (EVNETECEntities _entities = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    string entidadesFacturaEmitidaKrakenResponseDtoJson = SerializarJson.Serializar(pFacturaKrakenResponseDto);

                    string vSql = "  EXEC  [SOLTENIX].[SPInsertUpdateFacturaKrakenResponse]  @pFacturaEmitidaKrakenResponseDto";
                    SqlParameter ventidadesFacturaEmitidaKrakenResponseDtoParameter = new SqlParameter("@pFacturaEmitidaKrakenResponseDto", entidadesFacturaEmitidaKrakenResponseDtoJson);
                    List<ResultadoDto> vResultList = _entities.Database.SqlQuery<ResultadoDto>(vSql, ventidadesFacturaEmitidaKrakenResponseDtoParameter).ToList();
                    ResultadoDto resultado = vResultList.FirstOrDefault();
                    return resultado;
                }
                catch (System.Data.Entity.Infrastructure.DbUpdateException ex)
                {
                    throw new System.Data.Entity.Infrastructure.DbUpdateException(ex.Message);
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
        }
        public List<ValeProductoCanjeadoDto> ObtieneValesProductosCanjeados<ValeProductoCanjeadoDto>(string Serie, int numVale, DateTime fecha, string Sucursal, bool Canjeado)
        {
            using (EVNETECEntities _entities = new EVNETECEntities(_CadenaConexion))
            {
                return _gestorVales.ObtieneValesProductosCanjeados<ValeProductoCanjeadoDto>(Serie, numVale, fecha, Sucursal, Canjeado, _entities);
            }
        }

        /// <summary>
        /// The voucher range bounds and the other filters reach the gestor exactly as given; this
        /// method only scopes the context.
        /// </summary>
        public List<RevalidacionValeDto> ObtieneValesVigentesPorFiltro<RevalidacionValeDto>(string pIdCliente, string pCodRefrencia, int pValeIni, int pValeFin, int pFacturaResp, string pCodReferenciaValeOnline)
        {
            using (EVNETECEntities _entities = new EVNETECEntities(_CadenaConexion))
            {
                return _gestorVales.ObtieneValesVigentesPorFiltro<RevalidacionValeDto>(pIdCliente, pCodRefrencia, pValeIni, pValeFin, pFacturaResp, pCodReferenciaValeOnline, _entities);
            }
        }

        /// <summary>
        /// The report methods from here on differ only in the filters they forward; each returns
        /// the gestor's list after its context is disposed.
        /// </summary>
        public List<ValeLiberadoReporteDto> ValesValorVencimientoReport<ValeLiberadoReporteDto>(DateTime fechaV, bool canje, string CodSuc, string CodCliente, bool Anulado)
        {
            using (EVNETECEntities _entities = new EVNETECEntities(_CadenaConexion))
            {
                return _gestorVales.ValesValorVencimientoReport<ValeLiberadoReporteDto>(fechaV, canje, CodSuc, CodCliente, Anulado, _entities);
            }
        }

        public List<ValeLiberadoReporteDto> ValesValorReport<ValeLiberadoReporteDto>(DateTime fechaIni, DateTime fechaFin, bool canje, string CodSuc, string CodCliente, bool Anulado)
        {
            using (EVNETECEntities _entities = new EVNETECEntities(_CadenaConexion))
            {
                return _gestorVales.ValesValorReport<ValeLiberadoReporteDto>(fechaIni, fechaFin, canje, CodSuc, CodCliente, Anulado, _entities);
            }
        }

        public List<ValeLiberadoReporteDto> ValesProducVencimientoReport<ValeLiberadoReporteDto>(DateTime fechaV, bool canje, string CodSuc, string CodCliente, bool Anulado, string Producto)
        {
            using (EVNETECEntities _entities = new EVNETECEntities(_CadenaConexion))
            {
                return _gestorVales.ValesProducVencimientoReport<ValeLiberadoReporteDto>(fechaV, canje, CodSuc, CodCliente, Anulado, Producto, _entities);
            }
        }

        public List<ValeLiberadoReporteDto> ValesProducReport<ValeLiberadoReporteDto>(DateTime fechaIni, DateTime fechaFin, bool canje, string CodSuc, string CodCliente, bool Anulado, string Producto)
        {
            using (EVNETECEntities _entities = new EVNETECEntities(_CadenaConexion))
            {
                return _gestorVales.ValesProducReport<ValeLiberadoReporteDto>(fechaIni, fechaFin, canje, CodSuc, CodCliente, Anulado, Producto, _entities);
            }
        }

        public List<ValeLiberadoReporteResumenDto> ValesReporteResumenExtendido<ValeLiberadoReporteResumenDto>(DateTime fechaIni, DateTime fechaFin)
        {
            using (EVNETECEntities _entities = new EVNETECEntities(_CadenaConexion))
            {
                return _gestorVales.ValesReporteResumenExtendido<ValeLiberadoReporteResumenDto>(fechaIni, fechaFin, _entities);
            }
        }

        public List<ValeHisModifiDto> ReporteHistModificacionVales<ValeHisModifiDto>(DateTime fechaIni, DateTime fechaFin, string Sucursal)
        {
            using (EVNETECEntities _entities = new EVNETECEntities(_CadenaConexion))
            {
                return _gestorVales.ReporteHistModificacionVales<ValeHisModifiDto>(fechaIni, fechaFin, Sucursal, _entities);
            }
        }

        /// <summary>
        /// Voids a whole release in the local database. It is refused (Success 1) when any of its
        /// vouchers is redeemed or none is left to void.
        /// </summary>
        public ResultadoDto AnulaLoteVale(LotesValesDto pLotesValesDto)
        {
            // A single code 0 tells AnulaVales to void the whole release in one gestor call.
            return AnulaVales(pLotesValesDto, new List<int> { 0 });
        }

        /// <summary>
        /// Voids the chosen vouchers of one release, all or none: one already redeemed or voided
        /// rolls the others back (Success 1).
        /// </summary>
        public ResultadoDto AnulaValesIndividuales(string pCodCliente, string pCodReferencia, int pNumLiberado, DateTime pFechaInicio, int pFacturaRespaldo, List<ValeIndividualDto> pValesIndividuales)
        {
            // The release keys come from the parameters, and only each item's CodVale is used. An
            // empty list therefore runs no gestor call, commits and returns Success 0.
            LotesValesDto lote = new LotesValesDto { CodCliente = pCodCliente, CodReferencia = pCodReferencia, NumLiberado = pNumLiberado, FechaInicio = pFechaInicio, FacturaRespaldo = pFacturaRespaldo };

            return AnulaVales(lote, pValesIndividuales.Select(v => v.CodVale).ToList());
        }

        /// <summary>
        /// Option 1 of spLogAnulacionAuditoriaInsertUpdate. Errors come back as Success -2.
        /// </summary>
        public ResultadoDto GuardarLogAuditoria(LogAnulacionAuditoriaDto pLogAnulacionAuditoriaDto)
        {
            using (EVNETECEntities _entities = new EVNETECEntities(_CadenaConexion))
            {
                using (var transaction = _entities.Database.BeginTransaction())
                {
                    try
                    {
                        // The DTO is serialized to JSON and sent with option 1; the call runs
                        // inside this method's transaction because the same context is passed.
                        ResultadoDto resultado = _gestorVales.spLogAnulacionAuditoriaInsertUpdate(1, SerializarJson.Serializar(pLogAnulacionAuditoriaDto), _entities);

                        // Only Success 0 commits, and any other code rolls back and is returned as
                        // it came. A null result throws here and comes back as Success -2.
                        if (resultado.Success == 0)
                            transaction.Commit();
                        else
                            transaction.Rollback();

                        return resultado;
                    }
                    catch (Exception ex)
                    {
                        transaction.Rollback();
                        return new ResultadoDto() { Data = string.Empty, MensajeError = ex.Message, Success = -2 };
                    }
                }
            }
        }

        public List<AyudaBusquedaDto> ObtenerCliente()
        {
            using (EVNETECEntities _entities = new EVNETECEntities(_CadenaConexion))
            {
                return _gestorVales.ObtenerCliente(_entities);
            }
        }

        public List<ValesSeriesClienteDto> ObtenerValesSeries(string pCodCliente)
        {
            using (EVNETECEntities _entities = new EVNETECEntities(_CadenaConexion))
            {
                return _gestorVales.ObtenerValesSeries(pCodCliente, _entities);
            }
        }

        /// <summary>
        /// Client, series, start date, backing invoice and release number are the same keys that
        /// AnulaVales passes to identify a release.
        /// </summary>
        public List<DatosValesLiberadosSerieDto> ObtenerdatosValesLiberados(string pCodCliente, string pCodReferencia, DateTime pFechaInicio, int pFacturaRespaldo, int pNumLiberado)
        {
            using (EVNETECEntities _entities = new EVNETECEntities(_CadenaConexion))
            {
                return _gestorVales.ObtenerdatosValesLiberados(pCodCliente, pCodReferencia, pFechaInicio, pFacturaRespaldo, pNumLiberado, _entities);
            }
        }

        /// <summary>
        /// Voids each voucher of pCodVales (0 = the whole release) in one transaction. Errors come
        /// back as Success -2.
        /// </summary>
        private ResultadoDto AnulaVales(LotesValesDto pLote, List<int> pCodVales)
        {
            using (EVNETECEntities _entities = new EVNETECEntities(_CadenaConexion))
            {
                using (var transaction = _entities.Database.BeginTransaction())
                {
                    try
                    {
                        // Codes are voided in list order, and a gestor result of 0 for any one
                        // rolls back all earlier ones. For example, with codes 5 and 7, if 5
                        // returns nonzero and 7 returns 0, voucher 5's change is undone and the
                        // message names vale 7.
                        foreach (int codVale in pCodVales)
                        {
                            if (_gestorVales.AnulaValesLiberados(pLote.CodCliente, pLote.CodReferencia, pLote.NumLiberado, pLote.FechaInicio, pLote.FacturaRespaldo, codVale, _entities) == 0)
                            {
                                // Success 1 marks a refusal, separate from -2 for an exception;
                                // with code 0 the message refers to the whole release.
                                transaction.Rollback();
                                return new ResultadoDto()
                                {
                                    Data = string.Empty,
                                    MensajeError = codVale == 0 ? "La liberación tiene vales canjeados o no tiene vales por anular." : "El vale " + codVale + " ya fue canjeado o anulado.",
                                    Success = 1
                                };
                            }
                        }

                        // Any nonzero gestor result counts as done, so the commit runs only after
                        // every code has gone through.
                        transaction.Commit();
                        return new ResultadoDto() { Data = string.Empty, MensajeError = null, Success = 0 };
                    }
                    catch (Exception ex)
                    {
                        transaction.Rollback();
                        return new ResultadoDto() { Data = string.Empty, MensajeError = ex.Message, Success = -2 };
                    }
                }
            }
        }
    }
}
