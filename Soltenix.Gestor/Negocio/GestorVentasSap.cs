/*
 * Reads sales-interface data for a given sale date from the database through the supplied Entity
 * Framework context, in two parallel sets of methods: one over the SapInterfaz tables and
 * procedure, one over their "Central" counterparts. A fill method runs a stored procedure for the
 * date. Companion queries then read the interface rows joined to linked-server lookups, the
 * checked rows for the date, and the distinct record keys for the date. No state is kept between
 * calls, and each call depends only on its arguments and the context passed in.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Negocio
{
    public class GestorVentasSap : IGestorVentasSap
    {
        /// <summary>
        /// Runs the stored procedure with the date as its only parameter. SqlQuery is deferred, so
        /// the procedure executes only when the final ToList enumerates the result of
        /// UtilFunciones.TransformarIQueryableADto. Exceptions are not caught here.
        /// </summary>
        public List<SapInterfazDto> LlenaObtieneSapInterfaz(string pFecha, EVNETECEntities contexto)
        {
            var spPersonalIdLoteNuevo =
                contexto.Database.SqlQuery<SapInterfazDto>("[SOLTENIX].[ObtieneDatosParaSap] @chrFECHA",
                    new SqlParameter("chrFECHA", pFecha)).AsQueryable();

            return UtilFunciones.TransformarIQueryableADto(spPersonalIdLoteNuevo).ToList();
        }
        /// <summary>
        /// Returns the rows whose Chek column is 1 for the given FechaVenta, paired with an error
        /// text. On success the second item is string.Empty. On any exception it is the exception
        /// message and the list is empty, so callers must test the second item to tell failure from
        /// a date with no rows.
        /// </summary>
        public Tuple<List<SapInterfazChekDto>, string> ObtieneSapInterfazChek(string pFecha, EVNETECEntities contexto)
        {
            try
            {
                // string.Format gets no arguments here, so the SQL passes through unchanged. Any
                // brace added to the text would make it throw a FormatException.
                var consulta = string.Format(@"SELECT * 
                                        FROM SOLTENIX.SapInterfazCheck
                                        WHERE FechaVenta = @chrFECHA_VENTA
	                                        AND Chek = 1");
                var parametroSqlChek = new SqlParameter("@chrFECHA_VENTA", pFecha);
                var parametrosConsultaChek = new object[] { parametroSqlChek };

                // ToList sits inside the try so that errors raised while the query actually
                // executes are also turned into the returned message.
                var resultadosChek = contexto.Database.SqlQuery<SapInterfazChekDto>(consulta, parametrosConsultaChek).ToList();

                return new Tuple<List<SapInterfazChekDto>, string>(resultadosChek, string.Empty);
            }
            catch (Exception ex)
            {
                var mensajeError = ex.Message;


                var resultadosError = new List<SapInterfazChekDto>();

                return new Tuple<List<SapInterfazChekDto>, string>(resultadosError, mensajeError);
            }
        }
        /// <summary>
        /// Every join is INNER, so an interface row is dropped if its item, father item, card or
        /// either account code has no match on the linked server. The COLLATE clause on each
        /// comparison makes the local and remote columns compare under one collation. The aliased
        /// columns are matched to SapInterfazDto properties by name. Unlike the check query, errors
        /// propagate to the caller.
        /// </summary>
        public List<SapInterfazDto> ObtieneSapInterfaz(EVNETECEntities contexto)
        {
            const string consulta = @"SELECT T3.CARDNAME,
		                                       T2.ITEMNAME FATHERNAME,
		                                       T1.ITEMNAME,
		                                       T4.FORMATCODE ACCOUNTCODE1,
		                                       T5.FORMATCODE COGSACCOUNTCODE1,
		                                       T0.*
	                                    FROM SOLTENIX.SapInterfaz T0 
	                                    INNER JOIN sappos.COPABOL.dbo.OITM T1 ON T0.ITEMCODE=T1.ITEMCODE collate SQL_Latin1_General_CP1_CI_AI
	                                    INNER JOIN sappos.COPABOL.dbo.OITM T2 ON T0.FATHER=T2.ITEMCODE collate SQL_Latin1_General_CP1_CI_AI
	                                    INNER JOIN sappos.COPABOL.dbo.OCRD T3 ON T0.CARDCODE=T3.CARDCODE collate SQL_Latin1_General_CP1_CI_AI
	                                    INNER JOIN sappos.COPABOL.dbo.OACT T4 ON T0.ACCOUNTCODE=T4.ACCTCODE collate SQL_Latin1_General_CP1_CI_AI
	                                    INNER JOIN sappos.COPABOL.dbo.OACT T5 ON T0.COGSACCOUNTCODE=T5.ACCTCODE collate SQL_Latin1_General_CP1_CI_AI
	                                    order by recordkey";
            var resultados = contexto.Database.SqlQuery<SapInterfazDto>(consulta).ToList();
            return resultados;
        }
        /// <summary>
        /// Style 112 renders DOCDATE as eight digits, year then month then day, so pFecha must be
        /// in that form with no separators to match. DISTINCT returns one row per combination of
        /// the four selected columns. Eliminar always starts as 0 and Motivo as 500 spaces.
        /// </summary>
        public List<RecordKeyEliminarDto> ObtieneRecordKeyEliminar(string pFecha, EVNETECEntities contexto)
        {
            var consulta = string.Format(@"SELECT DISTINCT  RecordKey, CardCode, DocDate, WareHouseCode, 0 AS Eliminar, SPACE(500) as Motivo
	                                    FROM SOLTENIX.SapInterfaz
	                                    WHERE CONVERT(NVARCHAR,DOCDATE,112) = @chrFECHA");
            var parametroSql = new SqlParameter("@chrFECHA", pFecha);
            var parametrosConsulta = new object[] { parametroSql };

            var resultadosMovimientos = contexto.Database.SqlQuery<RecordKeyEliminarDto>(consulta, parametrosConsulta).ToList();

            return resultadosMovimientos;
        }
        /// <summary>
        /// Same flow as LlenaObtieneSapInterfaz, but it runs the Central stored procedure.
        /// </summary>
        public List<SapInterfazDto> LlenaObtieneSapInterfazCentral(string pFecha, EVNETECEntities contexto)
        {            
            var spPersonalIdLoteNuevo =
                contexto.Database.SqlQuery<SapInterfazDto>("[SOLTENIX].[ObtieneDatosParaSapCentral] @chrFECHA",
                    new SqlParameter("chrFECHA", pFecha)).AsQueryable();

            return UtilFunciones.TransformarIQueryableADto(spPersonalIdLoteNuevo).ToList();
        }
        /// <summary>
        /// Same success and error contract as ObtieneSapInterfazChek, but it reads
        /// SapInterfazCheckCentral. The same string.Format caution applies to the SQL text.
        /// </summary>
        public Tuple<List<SapInterfazChekDto>, string> ObtieneSapInterfazChekCentral(string pFecha, EVNETECEntities contexto)
        {
            try
            {
                var consulta = string.Format(@"SELECT * 
                                        FROM SOLTENIX.SapInterfazCheckCentral
                                        WHERE FechaVenta = @chrFECHA_VENTA
	                                        AND Chek = 1");
                var parametroSqlChek = new SqlParameter("@chrFECHA_VENTA", pFecha);
                var parametrosConsultaChek = new object[] { parametroSqlChek };

                var resultadosChek = contexto.Database.SqlQuery<SapInterfazChekDto>(consulta, parametrosConsultaChek).ToList();

                return new Tuple<List<SapInterfazChekDto>, string>(resultadosChek, string.Empty);
            }
            catch (Exception ex)
            {
                var mensajeError = ex.Message;


                var resultadosError = new List<SapInterfazChekDto>();

                return new Tuple<List<SapInterfazChekDto>, string>(resultadosError, mensajeError);
            }
        }
        /// <summary>
        /// Same joins, aliases and row-dropping behaviour as ObtieneSapInterfaz, but the source
        /// table is SapInterfazCentral.
        /// </summary>
        public List<SapInterfazDto> ObtieneSapInterfazCentral(EVNETECEntities contexto)
        {
            const string consulta = @"SELECT T3.CARDNAME,
		                                       T2.ITEMNAME FATHERNAME,
		                                       T1.ITEMNAME,
		                                       T4.FORMATCODE ACCOUNTCODE1,
		                                       T5.FORMATCODE COGSACCOUNTCODE1,
		                                       T0.*
	                                    FROM SOLTENIX.SapInterfazCentral T0 
	                                    INNER JOIN sappos.COPABOL.dbo.OITM T1 ON T0.ITEMCODE=T1.ITEMCODE collate SQL_Latin1_General_CP1_CI_AI
	                                    INNER JOIN sappos.COPABOL.dbo.OITM T2 ON T0.FATHER=T2.ITEMCODE collate SQL_Latin1_General_CP1_CI_AI
	                                    INNER JOIN sappos.COPABOL.dbo.OCRD T3 ON T0.CARDCODE=T3.CARDCODE collate SQL_Latin1_General_CP1_CI_AI
	                                    INNER JOIN sappos.COPABOL.dbo.OACT T4 ON T0.ACCOUNTCODE=T4.ACCTCODE collate SQL_Latin1_General_CP1_CI_AI
	                                    INNER JOIN sappos.COPABOL.dbo.OACT T5 ON T0.COGSACCOUNTCODE=T5.ACCTCODE collate SQL_Latin1_General_CP1_CI_AI
	                                    order by recordkey";
            var resultados = contexto.Database.SqlQuery<SapInterfazDto>(consulta).ToList();
            return resultados;
        }
        /// <summary>
        /// Same date format and DISTINCT behaviour as ObtieneRecordKeyEliminar, but it reads
        /// SapInterfazCentral.
        /// </summary>
        public List<RecordKeyEliminarDto> ObtieneRecordKeyEliminarCentral(string pFecha, EVNETECEntities contexto)
        {
            var consulta = string.Format(@"SELECT DISTINCT  RecordKey, CardCode, DocDate, WareHouseCode, 0 AS Eliminar, SPACE(500) as Motivo
	                                    FROM SOLTENIX.SapInterfazCentral
	                                    WHERE CONVERT(NVARCHAR,DOCDATE,112) = @chrFECHA");
            var parametroSql = new SqlParameter("@chrFECHA", pFecha);
            var parametrosConsulta = new object[] { parametroSql };

            var resultadosMovimientos = contexto.Database.SqlQuery<RecordKeyEliminarDto>(consulta, parametrosConsulta).ToList();

            return resultadosMovimientos;
        }
    }
}
