/*
 * Manages the items recorded against a restaurant table. Simple queries are passed to
 * IGestorFacturacionMesa with a fresh EVNETECEntities context per call, and they return 0 or null
 * when that call throws. The two write methods work on the entities directly inside a transaction
 * on their own context. Inserting draws the next comanda and table-assignment numbers from
 * NumeroDocumento counters. Deleting removes matching rows and writes every input row to
 * AsignacionAtencionMesaEliminacion. Both writers read DataTable rows by column name, and on any
 * exception they roll back and return a failure value.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Soltenix.Gestor.Managers
{
    public class FacturacionMesaManager
    {
        /// <summary>
        /// Business-layer object that receives the context on each call and keeps no context of its
        /// own.
        /// </summary>
        private IGestorFacturacionMesa _GestorFacturacionMesa;
        private string _CadenaConexion;

        public FacturacionMesaManager()
        {
            _GestorFacturacionMesa = new GestorFacturacionMesa();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        public int VerificaAtencionMesa(string pCodUsuario, DateTime pFecha, bool pFacturacion)
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var result = _GestorFacturacionMesa.VerificaAtencionMesa(pCodUsuario, pFecha, pFacturacion, contexto);
                    return result;
                }catch(Exception ex)
                {
                    string _mensajeError = ex.Message;
                    // Any exception thrown by the gestor produces 0 here.
                    return 0;
                }
            }
        }

        public List<AsignacionAtencionMesaDto> ObtenerMesasAsignadas(int pNroMesa)
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var result = _GestorFacturacionMesa.ObtenerMesasAsignadas(pNroMesa, contexto);
                    return result;
                }
                catch (Exception ex)
                {
                    string _MensajeError = ex.Message;
                    return null;
                }
            }
        }

        public DataTable ObtieneProductoValido(int pCodImpresora, string pCodTexto)
        {
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var result = _GestorFacturacionMesa.ObtieneProductoValido(pCodImpresora, pCodTexto, contexto);
                    return result;
                }catch(Exception ex)
                {
                    string _mensagError = ex.Message;
                    return null;
                }
            }
        }

        public DataTable InsertAtencionEnMesa(DataTable pProductosEnMesa, Int16 pMesa)
        {
            // The transaction is begun on this context. Serializable isolation keeps the rows read
            // inside it, including the two counter rows, locked until commit or rollback.
            using (var contexto = new EVNETECEntities(_CadenaConexion))
            using (var Transaccion = contexto.Database.BeginTransaction(IsolationLevel.Serializable))
                try
                {
                    // First throws if either counter row is missing, which rolls back the
                    // transaction and returns null.
                    var _docComanda = contexto.NumeroDocumento.Where(n => n.Variable == "COMANDA").First();
                    var numeroMesa = contexto.NumeroDocumento.Where(n => n.Variable == "ASIGNACION MESA").First();
                    // Both numbers are taken once before the loop, so every row in the batch
                    // shares one comanda and one assignment id. For example, counters at 41 and 7
                    // give comanda 42 and id 8 for all items, and the counters are saved as 42 and
                    // 8.
                    int numeroComanda = _docComanda.Actual + 1;
                    int numeroAsignacionMesa = numeroMesa.Actual + 1;

                    var _listaProductosPorMesa = new List<Poco.Entity_Manager.AsignacionAtencionMesa>();

                    // Each cell goes through ToString before conversion, so a DBNull becomes an
                    // empty string and Convert.ToInt32 or ToDecimal throws. A missing column makes
                    // the indexer throw. Either case aborts the whole batch.
                    foreach (DataRow dr in pProductosEnMesa.Rows)
                    {
                        var _asignacionMesa = new Poco.Entity_Manager.AsignacionAtencionMesa
                        {
                            AsignacionAtencionMesaId = numeroAsignacionMesa,
                            Cantidad = Convert.ToInt32(dr["Cantidad"].ToString()),
                            CodProducto = dr["CodProducto"].ToString(),
                            CodUsuario = dr["CodUsuario"].ToString(),
                            Comanda = numeroComanda,
                            Debe = Convert.ToDecimal(dr["Debe"].ToString()),
                            Descripcion = Convert.ToString(dr["Descripcion"].ToString()),
                            Extras = dr["Extras"].ToString(),
                            NombreCliente = dr["NombreCliente"].ToString(),
                            NroMesa = pMesa,
                            Presa = dr["Presa"].ToString(),
                            PrecioUnitario = Convert.ToDecimal(dr["PrecioUnitario"].ToString()),
                            Producto = dr["Producto"].ToString(),
                            Soda = dr["Soda"].ToString()
                        };
                        _listaProductosPorMesa.Add(_asignacionMesa);
                    }

                    // The counters advance even when the input table has no rows, using up one
                    // number of each.
                    _docComanda.Actual = numeroComanda;
                    numeroMesa.Actual = numeroAsignacionMesa;
                    contexto.AsignacionAtencionMesa.AddRange(_listaProductosPorMesa);
                    // One SaveChanges writes the counter updates and the new rows together inside
                    // the open transaction.
                    contexto.SaveChanges();

                    // The conversion runs before Commit, so a failure here also rolls back the
                    // inserted rows.
                    DataTable _result = UtilFunciones.ConvertirListaDataTable(_listaProductosPorMesa);

                    Transaccion.Commit();
                    return _result;
                }catch(Exception ex)
                {
                    string _MensajeError = ex.Message;
                    Transaccion.Rollback();
                    return null;
                }
        }

        public bool DeleteAsignacionAtencionMesa(DataTable pDtEliminacion)
        {
            using (var context = new EVNETECEntities(_CadenaConexion))
            using (var transaction = context.Database.BeginTransaction())
                try
                {
                    // The database server's clock supplies the single FechaRegistro stamped on
                    // every log row in this batch.
                    var fecha = context.Database.SqlQuery<DateTime>("Select getdate()").First();

                    var _listaEliminacionAtencion = new List<Poco.Entity_Manager.AsignacionAtencionMesa>();
                    foreach (DataRow dr in pDtEliminacion.Rows)
                    {
                        int id = Convert.ToInt32(dr["AsignacionAtencionMesaId"].ToString());
                        short mesa = Convert.ToInt16(dr["NroMesa"].ToString());
                        string producto = dr["CodProducto"].ToString();

                        // Rows are matched on id, product and table together, because one
                        // assignment id covers several products. An input row with no match is
                        // skipped without error.
                        Poco.Entity_Manager.AsignacionAtencionMesa pAsignacionMesa = context.AsignacionAtencionMesa.Where(a => a.AsignacionAtencionMesaId == id && 
                                                                a.CodProducto == producto && a.NroMesa == mesa).FirstOrDefault();

                        if (pAsignacionMesa != null) context.AsignacionAtencionMesa.Remove(pAsignacionMesa);
                    }                    

                    var _listaAsignacionMesaEliminada = new List<AsignacionAtencionMesaEliminacion>();

                    // This second pass copies every input row into the deletion log, including
                    // rows that found no match above. It uses the values supplied by the caller
                    // rather than the stored ones.
                    foreach (DataRow dr in pDtEliminacion.Rows)
                    {
                        var _asignacionMesa = new AsignacionAtencionMesaEliminacion
                        {
                            AsignacionAtencionMesaId = Convert.ToInt32(dr["AsignacionAtencionMesaId"].ToString()),
                            Cantidad = Convert.ToInt32(dr["Cantidad"].ToString()),
                            CodProducto = dr["CodProducto"].ToString(),
                            CodUsuario = dr["CodUsuario"].ToString(),
                            Comanda = Convert.ToInt32(dr["Comanda"].ToString()),
                            Debe = Convert.ToDecimal(dr["Debe"].ToString()),
                            Descripcion = Convert.ToString(dr["Descripcion"].ToString()),
                            Extras = dr["Extras"].ToString(),
                            NombreCliente = dr["NombreCliente"].ToString(),
                            NroMesa = Convert.ToInt16(dr["NroMesa"].ToString()),
                            Presa = dr["Presa"].ToString(),
                            PrecioUnitario = Convert.ToDecimal(dr["PrecioUnitario"].ToString()),
                            Producto = dr["Producto"].ToString(),
                            Soda = dr["Soda"].ToString(),
                            Personal = null,
                            FechaRegistro = fecha
                        };
                        _listaAsignacionMesaEliminada.Add(_asignacionMesa);
                    }

                    context.AsignacionAtencionMesaEliminacion.AddRange(_listaAsignacionMesaEliminada);
                    // The removals and the log inserts are saved in one call and committed
                    // together, so either both take effect or neither does.
                    context.SaveChanges();
                    transaction.Commit();

                    return true;
                }catch(Exception ex)
                {
                    string _mensajeEror = ex.Message;
                    transaction.Rollback();
                    // Any exception, such as a missing column or an unconvertible value, rolls
                    // back both the removals and the log rows and yields false.
                    return false;
                }
        }
    }
}
