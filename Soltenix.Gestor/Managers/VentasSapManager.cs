/*
 * Serves the export of sales data to SAP in two parallel families: local, using the SapInterfaz
 * tables, and central, using the SapInterfazCentral tables. Every method opens its own
 * EVNETECEntities context from the connection string fixed in the constructor. The read methods
 * delegate to GestorVentasSap and catch its failures instead of throwing. The tuple-returning
 * reads give an empty list plus the exception message; the list-returning reads give null. The
 * insert methods run raw SQL that copies staged rows into the OINV table on the POS_SAP linked
 * server and logs a check row. The delete methods remove staged rows for a date and record
 * deletion history, inside a transaction.
 */
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Gestor.Interfaces;
using System;
using System.Collections.Generic;
using Soltenix.Poco.Modelos;
using System.Linq;
using System.Data.Entity;
using System.Data.SqlClient;
using Soltenix.Comun.Json;
using Soltenix.Comun.Utils;

namespace Soltenix.Gestor.Managers
{
    public class VentasSapManager
    {
        /// <summary>
        /// Single collaborator that builds and reads the SAP interface data; it is reused by every
        /// call.
        /// </summary>
        IGestorVentasSap _GestorVentasSap;
        private readonly string _CadenaConexion;

        /// <summary>
        /// The connection string is read once here, so a change to it only affects managers created
        /// afterwards.
        /// </summary>
        public VentasSapManager()
        {
            _GestorVentasSap = new GestorVentasSap();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        /// <summary>
        /// Obtiene Sap Interfaz correspondiente al local que envio la peticion.
        /// </summary>
        /// <param name="pFecha"></param>
        /// <returns></returns>
        public Tuple<List<SapInterfazDto>, string> ObtieneSapInterfaz(string pFecha)
        {
            using (EVNETECEntities db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // On success the second tuple item is string.Empty, so callers can treat an
                    // empty message as success. On failure the result is an empty list plus the
                    // message, for example (empty list, "Timeout expired").
                    var response = _GestorVentasSap.LlenaObtieneSapInterfaz(pFecha, db);
                    return new Tuple<List<SapInterfazDto>, string>(response, string.Empty);
                }
                catch (Exception ex)
                {
                    var exMensage = ex.Message;
                    var resp = new List<SapInterfazDto>();
                    return new Tuple<List<SapInterfazDto>, string>(resp, exMensage);
                }
            }
        }

        /// <summary>
        /// Obtiene Sap Interfaz correspondiente al local que envio la peticion.
        /// </summary>
        /// <param name="pFecha"></param>
        /// <returns></returns>
        public Tuple<List<SapInterfazChekDto>, string> ObtieneSapInterfazChek(string pFecha)
        {
            using (EVNETECEntities db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // The gestor already returns the tuple, so it is passed through unchanged;
                    // only an exception is converted into the (empty list, message) form here.
                    var response = _GestorVentasSap.ObtieneSapInterfazChek(pFecha, db);
                    return response;
                }
                catch (Exception ex)
                {
                    var exMensage = ex.Message;
                    var resp = new List<SapInterfazChekDto>();
                    return new Tuple<List<SapInterfazChekDto>, string>(resp, exMensage);
                }
            }
        }

        /// <summary>
        /// Obtiene Sap Interfaz correspondiente a todos los locales y agrupados por RecordKey.
        /// </summary>
        /// <returns></returns>
        public List<SapInterfazDto> ObtieneSapInterfaz()
        {
            using (EVNETECEntities db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Failure returns null rather than an empty list, so callers must tell null
                    // apart from "no rows".
                    var response = _GestorVentasSap.ObtieneSapInterfaz(db);
                    return response;
                }
                catch (Exception ex)
                {
                    var exMensage = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Obtiene los RecordKey a eliminar correspondientes a la fecha.
        /// </summary>
        /// <param name="pFecha"></param>
        /// <returns></returns>
        public List<RecordKeyEliminarDto> ObtieneRecordKeyEliminar(string pFecha)
        {
            using (EVNETECEntities db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Same contract as the other list reads: the gestor's list on success, null on
                    // any exception.
                    var response = _GestorVentasSap.ObtieneRecordKeyEliminar(pFecha, db);
                    return response;
                }
                catch (Exception ex)
                {
                    var exMensage = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Obtiene Sap Interfaz correspondiente al local que envio la peticion.
        /// </summary>
        /// <param name="pFecha"></param>
        /// <returns></returns>
        public Tuple<List<SapInterfazDto>, string> ObtieneSapInterfazCentral(string pFecha)
        {
            using (EVNETECEntities db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Central counterpart of the dated ObtieneSapInterfaz, with the same tuple
                    // contract: string.Empty on success, an empty list plus the message on
                    // failure.
                    var response = _GestorVentasSap.LlenaObtieneSapInterfazCentral(pFecha, db);
                    return new Tuple<List<SapInterfazDto>, string>(response, string.Empty);
                }
                catch (Exception ex)
                {
                    var exMensage = ex.Message;
                    var resp = new List<SapInterfazDto>();
                    return new Tuple<List<SapInterfazDto>, string>(resp, exMensage);
                }
            }
        }

        /// <summary>
        /// Obtiene Sap Interfaz correspondiente al local que envio la peticion.
        /// </summary>
        /// <param name="pFecha"></param>
        /// <returns></returns>
        public Tuple<List<SapInterfazChekDto>, string> ObtieneSapInterfazChekCentral(string pFecha)
        {
            using (EVNETECEntities db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Passes the gestor's tuple through; only exceptions are turned into an empty
                    // list with the message.
                    var response = _GestorVentasSap.ObtieneSapInterfazChekCentral(pFecha, db);
                    return response;
                }
                catch (Exception ex)
                {
                    var exMensage = ex.Message;
                    var resp = new List<SapInterfazChekDto>();
                    return new Tuple<List<SapInterfazChekDto>, string>(resp, exMensage);
                }
            }
        }

        /// <summary>
        /// Obtiene Sap Interfaz correspondiente a todos los locales y agrupados por RecordKey.
        /// </summary>
        /// <returns></returns>
        public List<SapInterfazDto> ObtieneSapInterfazCentral()
        {
            using (EVNETECEntities db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Central variant of the parameterless read; it returns null on failure.
                    var response = _GestorVentasSap.ObtieneSapInterfazCentral(db);
                    return response;
                }
                catch (Exception ex)
                {
                    var exMensage = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Obtiene los RecordKey a eliminar correspondientes a la fecha.
        /// </summary>
        /// <param name="pFecha"></param>
        /// <returns></returns>
        public List<RecordKeyEliminarDto> ObtieneRecordKeyEliminarCentral(string pFecha)
        {
            using (EVNETECEntities db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Central variant; it returns null on failure, otherwise the gestor's list for
                    // the date.
                    var response = _GestorVentasSap.ObtieneRecordKeyEliminarCentral(pFecha, db);
                    return response;
                }
                catch (Exception ex)
                {
                    var exMensage = ex.Message;
                    return null;
                }
            }
        }


        /// <summary>
        /// Inserta los registros en la tabla OINV
        /// </summary>
        /// <param name="pFecha"></param>
        /// <returns></returns>
        public Tuple<bool, string> SapInterfazInsertOINVCentral(string pFecha, string pCodUsuario)
        {
            // Sends one batch of three statements. The first copies every row of
            // SapInterfazCentral into OINV through the four-part linked-server name, ordered by
            // RECORDKEY, FATHER and ITEMCODE. The second logs a row in SapInterfazCheckCentral
            // holding the sale date, the user, 1 and GETDATE(). The last selects a single bit.
            using (EVNETECEntities db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // The source column CogsAccountCode feeds the OINV column COGSACCOUNT; every
                    // other column keeps its name. pFecha reaches SQL only through the check row,
                    // not as a filter on the copied rows.
                    var sql = string.Format(@"INSERT INTO POS_SAP.BD_POS_SAP.dbo.OINV(CARDCODE, DOCDATE, ITEMCODE, QUANTITY, WAREHOUSECODE, FATHER,
									   TAXCODE, TOSBO, FECHAM, ACCOUNTCODE, COGSACCOUNT, FECHAMSBO, COSTINGCODE, 
									   RECORDKEY, GTOTAL, DISCTOTAL, DISCPRCNT, DOCTOTAL, JRNLMEMO, PRICE)

                                        SELECT CARDCODE, DOCDATE, ITEMCODE, QUANTITY, WAREHOUSECODE, FATHER,
	                                        TAXCODE, TOSBO, FECHAM, ACCOUNTCODE, CogsAccountCode, FECHAMSBO, COSTINGCODE, 
	                                        RECORDKEY, GTOTAL, DISCTOTAL, DISCPRCNT, DOCTOTAL, JRNLMEMO, PRICE
                                        FROM SOLTENIX.SapInterfazCentral
                                        ORDER BY RECORDKEY,FATHER,ITEMCODE
								
                                        INSERT INTO SOLTENIX.SapInterfazCheckCentral 
                                        VALUES (@chrFECHA_VENTA, @chrCOD_USUARIO, 1, GETDATE())

                                        select cast(1 as bit) ");

                    SqlParameter fechaVenta = new SqlParameter("@chrFECHA_VENTA", pFecha);
                    SqlParameter codUsuario = new SqlParameter("@chrCOD_USUARIO", pCodUsuario);

                    object[] parameters = new object[] { fechaVenta, codUsuario };

                    // The batch executes when First enumerates the query. The returned bit is read
                    // as true once all three statements have run. Any SQL error is caught and
                    // returned as (false, message).
                    var result = db.Database.SqlQuery<bool>(sql, parameters).First();

                    return new Tuple<bool, string>(result, string.Empty);
                }
                catch (Exception ex)
                {
                    var exc = ex.Message;
                    return new Tuple<bool, string>(false, ex.Message);
                }
            }
        }

        /// <summary>
        /// Eliminar la interfaz por RecordKey
        /// </summary>
        /// <param name="pHistorialEliminacionRecordkeys"></param>
        /// <param name="pFecha"></param>
        /// <param name="pCodUsurio"></param>
        /// <returns></returns>
        public bool EliminarSapInterfazPorRecordKeyCentral(List<HistorialEliminacionRecordkey> pHistorialEliminacionRecordkeys, string pFecha, string pCodUsurio)
        {
            // Removes central staged data through a stored procedure inside a transaction. An
            // unparsable date or a procedure error rolls back and returns false.
            using (EVNETECEntities db = new EVNETECEntities(_CadenaConexion))
            {
                using (DbContextTransaction transaction = db.Database.BeginTransaction())
                {
                    try
                    {
                        // pFecha is expected as year, month and day digits. The first four
                        // characters, the next two and the rest are joined with "/" before
                        // Convert.ToDateTime. A value shorter than six characters makes Substring
                        // throw, which ends in false.
                        DateTime fecha = Convert.ToDateTime(pFecha.Substring(0, 4) + "/" + pFecha.Substring(4, 2) + "/" + pFecha.Substring(6).TrimEnd());

                        var cadena = SerializarJson.Serializar(pHistorialEliminacionRecordkeys);
                        // The procedure receives the deletion history as JSON, option 1, and the
                        // raw pFecha string as the search value, and it returns one ResultadoDto
                        // row.
                        var sql = string.Format($"exec [SOLTENIX].[spSapInterfazCentralInsertUpdate] @pEntidad, @pOpciones, @pBusqueda");

                        SqlParameter pEntidad = new SqlParameter("@pEntidad", cadena);
                        SqlParameter pBusqueda = new SqlParameter("@pBusqueda", pFecha);
                        SqlParameter pOpciones = new SqlParameter("@pOpciones", 1);


                        object[] parameters = new object[] { pEntidad, pOpciones, pBusqueda };

                        ResultadoDto result = db.Database.SqlQuery<ResultadoDto>(sql, parameters).First();
                        // Commit happens before Success is inspected, so whatever the procedure
                        // did is kept even when the method then returns false.
                        transaction.Commit();

                            // A Success of 0 maps to true; any other value maps to false.
                            if (result.Success == 0)
                                return true;
                            else
                                return false;

                    }
                    catch (Exception ex)
                    {
                        var exc = ex.Message;
                        transaction.Rollback();
                        return false;
                    }
                }
            }
        }

        #region Local 

        /// <summary>
        /// Inserta los registros en la tabla OINV
        /// </summary>
        /// <param name="pFecha"></param>
        /// <returns></returns>
        public Tuple<bool, string> SapInterfazInsertOINV(string pFecha, string pCodUsuario)
        {
            using (EVNETECEntities db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Local twin of the central insert: it reads SapInterfaz and logs to
                    // SapInterfazCheck, with the same three-statement batch and bit result.
                    var sql = string.Format(@"INSERT INTO POS_SAP.BD_POS_SAP.dbo.OINV(CARDCODE, DOCDATE, ITEMCODE, QUANTITY, WAREHOUSECODE, FATHER,
									   TAXCODE, TOSBO, FECHAM, ACCOUNTCODE, COGSACCOUNT, FECHAMSBO, COSTINGCODE, 
									   RECORDKEY, GTOTAL, DISCTOTAL, DISCPRCNT, DOCTOTAL, JRNLMEMO, PRICE)

                                        SELECT CARDCODE, DOCDATE, ITEMCODE, QUANTITY, WAREHOUSECODE, FATHER,
	                                        TAXCODE, TOSBO, FECHAM, ACCOUNTCODE, CogsAccountCode, FECHAMSBO, COSTINGCODE, 
	                                        RECORDKEY, GTOTAL, DISCTOTAL, DISCPRCNT, DOCTOTAL, JRNLMEMO, PRICE
                                        FROM SOLTENIX.SapInterfaz
                                        ORDER BY RECORDKEY,FATHER,ITEMCODE
								
                                        INSERT INTO SOLTENIX.SapInterfazCheck 
                                        VALUES (@chrFECHA_VENTA, @chrCOD_USUARIO, 1, GETDATE())

                                        select cast(1 as bit) ");

                    SqlParameter fechaVenta = new SqlParameter("@chrFECHA_VENTA", pFecha);
                    SqlParameter codUsuario = new SqlParameter("@chrCOD_USUARIO", pCodUsuario);

                    object[] parameters = new object[] { fechaVenta, codUsuario };

                    // true once the whole batch has run; any failure comes back as (false,
                    // message) instead of an exception.
                    var result = db.Database.SqlQuery<bool>(sql, parameters).First();

                    return new Tuple<bool, string>(result, string.Empty);
                }
                catch (Exception ex)
                {
                    var exc = ex.Message;
                    return new Tuple<bool, string>(false, ex.Message);
                }


            }
        }


        /// <summary>
        /// Eliminar la interfaz por RecordKey
        /// </summary>
        /// <param name="pHistorialEliminacionRecordkeys"></param>
        /// <param name="pFecha"></param>
        /// <param name="pCodUsurio"></param>
        /// <returns></returns>
        public bool EliminarSapInterfazPorRecordKey(List<HistorialEliminacionRecordkey> pHistorialEliminacionRecordkeys, string pFecha, string pCodUsurio)
        {
            // Local deletion is done through Entity Framework rather than a stored procedure.
            // Staged rows for the date are removed and the history entries are added in one
            // SaveChanges under an explicit transaction, so either both apply or both roll back.
            using (EVNETECEntities db = new EVNETECEntities(_CadenaConexion))
            {
                using (DbContextTransaction transaction = db.Database.BeginTransaction())
                {
                    try
                    {

                        // The same year, month and day slicing as the central variant; input
                        // shorter than six characters throws and returns false.
                        DateTime fecha = Convert.ToDateTime(pFecha.Substring(0, 4) + "/" + pFecha.Substring(4, 2) + "/" + pFecha.Substring(6).TrimEnd());

                        // Convert.ToDateTime yields midnight, so only rows whose DocDate equals
                        // that exact value are loaded and removed.
                        List<SapInterfaz> sapInterfaz = db.SapInterfaz.Where(s => s.DocDate == fecha).ToList();

                        db.SapInterfaz.RemoveRange(sapInterfaz);
                        // The history entries are added as given, and each one becomes a new row
                        // when SaveChanges runs.
                        db.HistorialEliminacionRecordkey.AddRange(pHistorialEliminacionRecordkeys);

                        db.SaveChanges();
                        // Commit follows a successful SaveChanges. Any exception before it,
                        // including from SaveChanges, rolls back the removal and the history
                        // insert and returns false.
                        transaction.Commit();

                        return true;
                    }
                    catch (Exception ex)
                    {
                        var exc = ex.Message;
                        transaction.Rollback();
                        return false;
                    }
                }
            }
        }
        #endregion
    }
}
