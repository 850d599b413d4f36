/*
 * Reads, reports on and voids cash-value and product vouchers kept across an issued table, an
 * active table and a batch table, using an EVNETECEntities context that each caller passes in and
 * that the class never stores. The existence and redemption checks run LINQ queries with
 * FirstOrDefault and stop at the first table that matches. The numbering, listing and report
 * methods send parameterised T-SQL through Database.SqlQuery and map each row by column name onto
 * the type argument the caller supplies. Day-level date filters compare yyyymmdd strings, so the
 * time of day never changes a match. Voiding builds one shared release filter and a fresh
 * parameter set for each command, updates the issued table first, and deletes active rows only
 * when that update changed something.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace Soltenix.Gestor.Negocio
{
    /// <summary>
    /// Data access for vouchers, using three tables: ValesLiberados, ValesLiberadosVigentes and
    /// ValesLiberadosLotes. Valor = 0 marks a product voucher and Valor &gt; 0 a cash-value
    /// voucher; every query below filters on one side of that rule.
    /// </summary>
    public class GestorVales : IGestorVales
    {
        /// <summary>
        /// Looks for a product series (Valor = 0) for this client and reference. It checks
        /// ValesLiberados first, then ValesLiberadosVigentes, then ValesLiberadosLotes, and stops
        /// at the first check that succeeds.
        /// </summary>
        public bool ExisteSerieProducto(string codCliente, string pCodReferencia, EVNETECEntities contexto)
        {
            // Starts false, so the answer stays false unless one of the three lookups finds a row.
            // An exception from any of the queries propagates uncaught to the caller.
            bool retornar = false;
            // Stays empty unless both LINQ lookups miss, because the raw SQL text is built only in
            // the innermost branch.
            string cmdSQL = string.Empty;

            // FirstOrDefault runs the query against the context and gives null when no row
            // matches.
            var resultado1 = contexto.ValesLiberados.Where(x => x.CodCliente == codCliente && x.CodReferencia == pCodReferencia && x.Valor == 0).FirstOrDefault();

            // A row in ValesLiberados settles the answer at once, so in that case the active and
            // batch tables are never queried.
            if (resultado1 != null)
            {
                retornar = true;
            }
            else
            {
                // Uses the same client, reference and Valor = 0 predicate as the first lookup,
                // against the active table. It runs only when ValesLiberados had no match.
                var resultado2 = contexto.ValesLiberadosVigentes.Where(x => x.CodCliente == codCliente && x.CodReferencia == pCodReferencia && x.Valor == 0).FirstOrDefault();

                if (resultado2 != null)
                {
                    retornar = true;
                }
                else
                {
                    // Only the batch table is queried through raw SQL, with TOP 1 because any one
                    // matching row is enough.
                    cmdSQL = @"SELECT top 1 *
						 FROM [SOLTENIX].[ValesLiberadosLotes]
						 WHERE CodCliente = @pcodCliente and  VALOR = 0  and CodReferencia  = @pcodReferencia";

                    // SqlClient matches these names to @pcodReferencia and @pcodCliente in the
                    // text, with or without the leading '@'.
                    SqlParameter param1 = new SqlParameter("pcodReferencia", pCodReferencia);
                    // The order of the two parameters in the call below does not matter, because
                    // SqlClient binds each one by name rather than by position.
                    SqlParameter param2 = new SqlParameter("pcodCliente", codCliente);

                    // Only null versus non-null is inspected afterwards, so the values in the
                    // returned row are never read.
                    var resultado3 = contexto.Database.SqlQuery<ValeLiberadoDto>(cmdSQL, param1, param2).FirstOrDefault();

                    if (resultado3 != null)
                        retornar = true;

                }

            }




            // For example, a series present only in the batch table makes both LINQ lookups return
            // null and the SQL return one row, so the result is true. A series in none of the
            // tables returns false.
            return retornar;
        }

        /// <summary>
        /// The same three-table check as ExisteSerieProducto, for cash-value series (Valor &gt; 0).
        /// </summary>
        public bool ExisteSerieValor(string codCliente, string codReferencia, EVNETECEntities contexto)
        {
            // Works like ExisteSerieProducto except that every one of the three filters uses Valor
            // > 0. A reference that holds only zero-value or negative-value rows therefore yields
            // false here.
            bool retornar = false;
            string cmdSQL = string.Empty;

            // Checked first. A hit leaves retornar true and skips both remaining queries.
            var resultado1 = contexto.ValesLiberados.Where(x => x.CodCliente == codCliente && x.CodReferencia == codReferencia && x.Valor > 0).FirstOrDefault();

            if (resultado1 != null)
            {
                retornar = true;
            }
            else
            {
                // Reached only when ValesLiberados has no cash-value row for this client and
                // reference.
                var resultado2 = contexto.ValesLiberadosVigentes.Where(x => x.CodCliente == codCliente && x.CodReferencia == codReferencia && x.Valor > 0).FirstOrDefault();

                if (resultado2 != null)
                {
                    retornar = true;
                }
                else
                {
                    // TOP 1 with Valor > 0 mirrors the product check. The parameters use the same
                    // names, so only the sign test differs between the two statements.
                    cmdSQL = @"SELECT top 1 *
						 FROM [SOLTENIX].[ValesLiberadosLotes]
						 WHERE CodCliente = @pcodCliente and  VALOR > 0  and CodReferencia  = @pcodReferencia";

                    SqlParameter param1 = new SqlParameter("pcodReferencia", codReferencia);
                    SqlParameter param2 = new SqlParameter("pcodCliente", codCliente);

                    // A null from FirstOrDefault leaves retornar false. For example, a batch row
                    // with Valor -5 matches none of the three filters, and the method still
                    // returns false.
                    var resultado3 = contexto.Database.SqlQuery<ValeLiberadoDto>(cmdSQL, param1, param2).FirstOrDefault();

                    if (resultado3 != null)
                        retornar = true;

                }

            }


            return retornar;
        }

        /// <summary>
        /// Despite the codCliente argument, this matches on reference and non-zero Valor only. It
        /// covers both directions of the value sign, not just Valor &gt; 0.
        /// </summary>
        public bool ExisteCliente(string codCliente, string codReferencia, EVNETECEntities contexto)
        {
            // Only two tables are consulted here. ValesLiberadosLotes is never read, so a
            // reference found only in batches gives false.
            bool retornar = false;
            // For example, a row for the reference with Valor 10 or with Valor -10 counts as a
            // hit, while one with Valor 0 does not.
            var resultado1 = contexto.ValesLiberados.Where(x => x.CodReferencia == codReferencia && x.Valor != 0).FirstOrDefault();

            if (resultado1 != null)
            {
                retornar = true;
            }
            else
            {
                // Reached only when ValesLiberados has no match. A hit here returns true, and a
                // miss leaves the initial false in place.
                var resultado2 = contexto.ValesLiberadosVigentes.Where(x => x.CodReferencia == codReferencia && x.Valor != 0).FirstOrDefault();

                if (resultado2 != null)
                {
                    retornar = true;
                }
            }

            return retornar;
        }

        /// <summary>
        /// Returns the highest CodVale issued for cash-value vouchers of this reference, across the
        /// issued, active and batch tables. The caller can add one to it to number the next
        /// voucher.
        /// </summary>
        public int ObtieneUltimoLiberadoValor(string pcodCliente, string pcodReferencia, EVNETECEntities contexto)
        {
            // Any failure in the queries or the Int32 conversions is caught below and rethrown as
            // a plain System.Exception. A caller's catch for SqlException will not match it
            // directly and has to inspect InnerException instead.
            try
            {
                // The combined result. It starts at 0, so a reference with no cash vouchers in any
                // table returns 0.
                Int32 ultimoValor = 0;
                // These three hold the per-table maxima for the issued, active and batch tables in
                // that order. Each stays 0 when its query finds no rows.
                Int32 ultimoValor1 = 0;
                Int32 ultimoValor2 = 0;
                Int32 ultimoValor3 = 0;
                string sqlCmd = string.Empty;

                var resultado = contexto.ValesLiberados.Where(x => x.CodCliente == pcodCliente && x.CodReferencia == pcodReferencia && x.Valor > 0);

                if (resultado != null)
                {
                    // The CASE/ISNULL wrapper makes MAX over no rows come back as 0 instead of
                    // NULL, so the aggregate row always exists and Convert.ToInt32 gets a number.
                    sqlCmd = @"SELECT CASE WHEN ISNULL(max(CodVale),0) = 0 THEN 0
                                     ELSE max(CodVale) END as CodVale
                         FROM[SOLTENIX].[ValesLiberados]
                         WHERE VALOR > 0  and CodReferencia = @pcodReferencia";

                    // The SQL filters only on reference and Valor. CodCliente is not in its WHERE
                    // clause, so the maximum spans every client that used this reference.
                    SqlParameter param1 = new SqlParameter("pcodReferencia", pcodReferencia);
                    // ToList materialises the single aggregate row. The column alias CodVale lets
                    // it map by name onto ValeLiberadoDto.CodVale.
                    IList<ValeLiberadoDto> resultado1 = contexto.Database.SqlQuery<ValeLiberadoDto>(sqlCmd, param1).ToList();

                    // The aggregate query yields exactly one row, so Max over the list just
                    // unwraps that single value.
                    ultimoValor1 = Convert.ToInt32(resultado1.Max(x => x.CodVale));
                }

                var resultado2 = contexto.ValesLiberadosVigentes.Where(x => x.CodCliente == pcodCliente && x.CodReferencia == pcodReferencia && x.Valor > 0);

                if (resultado2 != null)
                {
                    sqlCmd = @"SELECT CASE WHEN ISNULL(max(CodVale),0) = 0 THEN 0
	                                 ELSE max(CodVale) END as CodVale
						 FROM [SOLTENIX].[ValesLiberadosVigentes]
						 WHERE VALOR > 0  and CodReferencia = @pcodReferencia";

                    SqlParameter param2 = new SqlParameter("pcodReferencia", pcodReferencia);
                    // Runs the same aggregate against ValesLiberadosVigentes, with its own
                    // parameter object carrying the same reference value.
                    IList<ValeLiberadoDto> resultado3 = contexto.Database.SqlQuery<ValeLiberadoDto>(sqlCmd, param2).ToList();

                    ultimoValor2 = Convert.ToInt32(resultado3.Max(x => x.CodVale));
                }

                // The batch table is always read, with no preceding LINQ condition, so batches
                // count toward the maximum even when the other two tables hold nothing.
                sqlCmd = @"SELECT CASE WHEN ISNULL(max(CodVale),0) = 0 THEN 0
	                                 ELSE max(CodVale) END as CodVale
						 FROM [SOLTENIX].[ValesLiberadosLotes]
						 WHERE VALOR > 0  and CodReferencia = @pcodReferencia";

                SqlParameter param3 = new SqlParameter("pcodReferencia", pcodReferencia);
                // The batch-table read reuses the sqlCmd variable, which now holds the third
                // statement.
                IList<ValeLiberadoDto> resultado4 = contexto.Database.SqlQuery<ValeLiberadoDto>(sqlCmd, param3).ToList();

                // For example, with no batch rows the ISNULL wrapper yields 0, so ultimoValor3 is
                // 0 and cannot raise the maximum.
                ultimoValor3 = Convert.ToInt32(resultado4.Max(x => x.CodVale));

                // A three-way maximum done as two pairwise comparisons. For example, 120 from
                // issued, 135 from active and 90 from batch gives 135.
                ultimoValor = ultimoValor1 > ultimoValor2 ? ultimoValor1 : ultimoValor2;
                // On a tie the running value is kept, which is equal anyway. When all three values
                // are 0 the method returns 0.
                ultimoValor = ultimoValor > ultimoValor3 ? ultimoValor : ultimoValor3;

                return ultimoValor;
            }
            catch (Exception err)
            {

                // Rethrows with the same message and keeps the original exception as
                // InnerException, so the stack trace stays reachable through it.
                throw new System.Exception(err.Message, err);
            }
        }

        /// <summary>
        /// The product-voucher (Valor = 0) counterpart of ObtieneUltimoLiberadoValor. Here the
        /// reference must match exactly instead of by LIKE.
        /// </summary>
        public int ObtieneUltimoLiberadoProd(string pcodCliente, string pcodReferencia, EVNETECEntities contexto)
        {
            // Unlike the cash-value version, errors propagate with their original type, so a
            // SqlException reaches the caller as itself.
            try
            {
                // The result and three per-table maxima all start at 0, so an empty table
                // contributes nothing to the comparison.
                Int32 ultimoValor = 0;
                Int32 ultimoValor1 = 0;
                Int32 ultimoValor2 = 0;
                Int32 ultimoValor3 = 0;
                string sqlCmd = string.Empty;

                var resultado = contexto.ValesLiberados.Where(x => x.CodCliente == pcodCliente && x.CodReferencia == pcodReferencia && x.Valor == 0);

                if (resultado != null)
                {
                    // Valor = 0 selects product vouchers. As in the cash-value method, only the
                    // reference is filtered in SQL, so vouchers of every client that shares the
                    // reference count toward the maximum.
                    sqlCmd = @"SELECT CASE WHEN ISNULL(max(CodVale),0) = 0 THEN 0
                                     ELSE max(CodVale) END as CodVale
                         FROM [SOLTENIX].[ValesLiberados]
                         WHERE VALOR = 0  and CodReferencia  = @pcodReferencia ";

                    SqlParameter param1 = new SqlParameter("pcodReferencia", pcodReferencia);
                    // An ungrouped aggregate returns one row even when no voucher matches. The
                    // list is therefore never empty, and the Max call below always has an element
                    // to read.
                    IList<ValeLiberadoDto> resultado1 = contexto.Database.SqlQuery<ValeLiberadoDto>(sqlCmd, param1).ToList();

                    ultimoValor1 = Convert.ToInt32(resultado1.Max(x => x.CodVale));
                }

                var resultado2 = contexto.ValesLiberadosVigentes.Where(x => x.CodCliente == pcodCliente && x.CodReferencia == pcodReferencia && x.Valor == 0);

                if (resultado2 != null)
                {
                    // The active-table query mirrors the issued-table one. Both read the same
                    // reference value through separate parameter objects.
                    sqlCmd = @"SELECT CASE WHEN ISNULL(max(CodVale),0) = 0 THEN 0
                                     ELSE max(CodVale) END as CodVale
                         FROM [SOLTENIX].[ValesLiberadosVigentes]
                         WHERE VALOR = 0  and CodReferencia = @pcodReferencia";

                    SqlParameter param2 = new SqlParameter("pcodReferencia", pcodReferencia);
                    IList<ValeLiberadoDto> resultado3 = contexto.Database.SqlQuery<ValeLiberadoDto>(sqlCmd, param2).ToList();

                    ultimoValor2 = Convert.ToInt32(resultado3.Max(x => x.CodVale));
                }

                // This parameter is created before the SQL text is set; the order has no effect
                // because it is bound only when the query runs.
                SqlParameter param4 = new SqlParameter("pcodReferencia", pcodReferencia);
                // The batch table is read unconditionally, as in ObtieneUltimoLiberadoValor, so
                // batches count even when the other two tables hold nothing.
                sqlCmd = @"SELECT CASE WHEN ISNULL(max(CodVale),0) = 0 THEN 0
                                    ELSE max(CodVale) END as CodVale
                        FROM [SOLTENIX].[ValesLiberadosLotes]
                        WHERE VALOR = 0  and CodReferencia = @pcodReferencia";

                IList<ValeLiberadoDto> resultado4 = contexto.Database.SqlQuery<ValeLiberadoDto>(sqlCmd, param4).ToList();

                ultimoValor3 = Convert.ToInt32(resultado4.Max(x => x.CodVale));

                // For example, 40, 0 and 52 from the three tables give 52. A table with no rows
                // contributes 0, so the result is 0 only when all three are empty.
                ultimoValor = ultimoValor1 > ultimoValor2 ? ultimoValor1 : ultimoValor2;
                // The second comparison keeps the running maximum on a tie. For example, 52, 52
                // and 10 give 52.
                ultimoValor = ultimoValor > ultimoValor3 ? ultimoValor : ultimoValor3;

                return ultimoValor;
            }
            catch (Exception)
            {

                // A bare throw keeps the original stack trace unchanged.
                throw;
            }
        }

        /// <summary>
        /// Returns the highest batch number (NumLiberado) across all three tables, regardless of
        /// client, reference or voucher kind. The result is decimal because the column is read and
        /// parameterised as decimal elsewhere.
        /// </summary>
        public decimal ObtieneNumLiberado(EVNETECEntities contexto)
        {
            // No parameters are involved. Every statement is constant text with no filter, so each
            // of the three reads takes the maximum over its whole table.
            try
            {
                decimal NumLiberadoRetornar = 0;
                decimal ultimoValor1 = 0;
                decimal ultimoValor2 = 0;
                decimal ultimoValor3 = 0;
                string sqlCmd = string.Empty;

                // ISNULL/CASE returns 0 for an empty table, so every one of the three reads yields
                // a single row.
                sqlCmd = @"SELECT CASE WHEN ISNULL(max(NumLiberado),0) = 0 THEN 0  ELSE max(NumLiberado) END as NumLiberado FROM [SOLTENIX].[ValesLiberados]";

                // The alias NumLiberado lets the single aggregate row map by name onto
                // ValeLiberadoDto.NumLiberado.
                IList<ValeLiberadoDto> resultado = contexto.Database.SqlQuery<ValeLiberadoDto>(sqlCmd).ToList();

                // Convert.ToDecimal accepts the property whatever its numeric type. With an empty
                // ValesLiberados the value is 0.
                ultimoValor1 = Convert.ToDecimal(resultado.Max(x => x.NumLiberado));

                sqlCmd = @"SELECT CASE WHEN ISNULL(max(NumLiberado),0) = 0 THEN 0  ELSE max(NumLiberado) END as NumLiberado FROM [SOLTENIX].[ValesLiberadosVigentes]";

                // Uses the same statement shape against the active table. Its result is kept apart
                // and compared only after all three reads.
                IList<ValeLiberadoDto> resultado1 = contexto.Database.SqlQuery<ValeLiberadoDto>(sqlCmd).ToList();

                ultimoValor2 = Convert.ToDecimal(resultado1.Max(x => x.NumLiberado));

                sqlCmd = @"SELECT CASE WHEN ISNULL(max(NumLiberado),0) = 0 THEN 0  ELSE max(NumLiberado) END as NumLiberado FROM [SOLTENIX].[ValesLiberadosLotes]";

                IList<ValeLiberadoDto> resultado2 = contexto.Database.SqlQuery<ValeLiberadoDto>(sqlCmd).ToList();

                ultimoValor3 = Convert.ToDecimal(resultado2.Max(x => x.NumLiberado));

                NumLiberadoRetornar = ultimoValor1 > ultimoValor2 ? ultimoValor1 : ultimoValor2;
                // For example, 310, 305 and 312 from the three tables give 312 after the two
                // comparisons. With all three tables empty the result is 0.
                NumLiberadoRetornar = NumLiberadoRetornar > ultimoValor3 ? NumLiberadoRetornar : ultimoValor3;

                return NumLiberadoRetornar;
            }
            catch (Exception err)
            {
                // The rethrown exception keeps only the message, with the original as
                // InnerException. Its type is always System.Exception, whatever failed.
                throw new System.Exception(err.Message, err);
            }
        }

        /// <summary>
        /// ValeLiberadoProductoQrDto here is a method type parameter, not a concrete class.
        /// SqlQuery maps the columns onto whatever type the caller supplies, by property name.
        /// </summary>
        public List<ValeLiberadoProductoQrDto> CargaValeProd<ValeLiberadoProductoQrDto>(string pcodCliente, string pcodReferencia, EVNETECEntities contexto)
        {
            // Starts empty and is then overwritten by the query text below. No argument or branch
            // changes the statement; only the parameter values differ between calls.
            string sqlCmd = string.Empty;

            // Loads the product vouchers of the latest batch only. The subquery takes
            // MAX(NumLiberado) over the whole active table with no client or reference filter, so
            // if the newest batch belongs to someone else, this returns no rows.
            sqlCmd = @"SELECT V.NumLiberado
                              ,V.CodReferencia
                              ,V.CodVale
                              ,T.Descripcion
                              ,V.FechaInicio
                              ,V.FechaExpiracion 
                              ,V.Valor
                              ,ISNULL(V.FacturaRespaldo,0) AS FacturaRespaldo
                              ,ISNULL(V.CodValeQr,0)  as CodValeQr                               
                             
                          FROM [SOLTENIX].[ValesLiberadosVigentes] V
                          JOIN SOLTENIX.TipoVale T ON V.CodTipoVale = T.CodTipoVale
                          WHERE V.NumLiberado = (Select max (NumLiberado) from [SOLTENIX].[ValesLiberadosVigentes]) 
                          and V.CodReferencia = @pcodReferencia   and V.CodCliente =   @pcodCliente  
                          and V.VALOR=0 ";

            // Unlike the existence checks, these names keep the leading '@'. SqlClient treats both
            // forms the same.
            SqlParameter param1 = new SqlParameter("@pcodReferencia", pcodReferencia);
            SqlParameter param2 = new SqlParameter("@pcodCliente", pcodCliente);

            // ISNULL turns a missing backing invoice or QR code into 0, so those two columns never
            // arrive as NULL for the caller's type.
            List<ValeLiberadoProductoQrDto> resultado = contexto.Database.SqlQuery<ValeLiberadoProductoQrDto>(sqlCmd, param1, param2).ToList();

            // Returns an empty list, never null, when the newest batch has no product vouchers for
            // this client and reference.
            return resultado;
        }

        /// <summary>
        /// The cash-value (Valor &gt; 0) twin of CargaValeProd. It returns CodCliente where that
        /// method returns CodReferencia.
        /// </summary>
        public List<ValeLiberadoProductoQrDto> CargaValeValor<ValeLiberadoProductoQrDto>(string pcodCliente, string pcodReferencia, EVNETECEntities contexto)
        {
            // Starts empty and then takes a single fixed statement. No argument changes the text,
            // only the parameter values.
            string sqlCmd = string.Empty;

            sqlCmd = @" SELECT V.NumLiberado
                              ,V.CodCliente
                              ,V.CodVale
                              ,T.Descripcion
                              ,V.FechaInicio
                              ,V.FechaExpiracion
                              ,V.Valor
                              ,ISNULL(V.FacturaRespaldo,0) AS FacturaRespaldo
                              ,ISNULL(V.CodValeQr,0)  as CodValeQr    
                          FROM [SOLTENIX].[ValesLiberadosVigentes] V
                          JOIN SOLTENIX.TipoVale T ON V.CodTipoVale = T.CodTipoVale
                          
                          WHERE V.NumLiberado = (Select max (NumLiberado) from [SOLTENIX].[ValesLiberadosVigentes]) 
                          and V.CodReferencia = @pcodReferencia   and V.CodCliente =   @pcodCliente  
                          and V.VALOR > 0 ";

            // Both parameters are bound by name, so their order in the call below is irrelevant.
            SqlParameter param1 = new SqlParameter("@pcodReferencia", pcodReferencia);
            SqlParameter param2 = new SqlParameter("@pcodCliente", pcodCliente);

            // The same newest-batch subquery applies. Rows come back only when the highest
            // NumLiberado in the active table holds Valor > 0 vouchers for this client and
            // reference.
            List<ValeLiberadoProductoQrDto> resultado = contexto.Database.SqlQuery<ValeLiberadoProductoQrDto>(sqlCmd, param1, param2).ToList();

            return resultado;
        }

        /// <summary>
        /// Lists the vouchers of one batch that can still be reprinted: unredeemed (Canjeado = 0),
        /// product-type, and expiring today or later.
        /// </summary>
        public List<ValeLiberadoProductoQrDto> ObtieneReimpreValeProd<ValeLiberadoProductoQrDto>(string pcodCliente, string pnumLiberador, EVNETECEntities contexto)
        {
            string sqlCmd = string.Empty;

            // Style 112 renders a date as yyyymmdd, so string comparison orders days correctly and
            // drops the time. A voucher that expires today, at any hour, is still listed.
            sqlCmd = @"SELECT V.NumLiberado
                              ,V.CodReferencia
                              ,V.CodVale
                              ,V.CodTipoVale
                              ,T.Descripcion
                              ,V.FechaInicio
                              ,V.FechaExpiracion
                              ,V.CodCliente
                              ,V.Valor
                              ,ISNULL(V.FacturaRespaldo,0) AS FacturaRespaldo
                              ,ISNULL(V.CodValeQr,0)  as CodValeQr                               
                              ,V.Observacion
                          FROM [SOLTENIX].[ValesLiberadosVigentes] V
                          JOIN SOLTENIX.TipoVale T ON V.CodTipoVale = T.CodTipoVale
                          WHERE V.Canjeado=0 and V.NumLiberado =  @pnumLiberador  and V.CodCliente =   @pcodCliente  
                          and V.Valor=0 and convert(char(8),V.FechaExpiracion,112) >=convert(char(8),GETDATE(),112) ";

            // pnumLiberador arrives as text and is converted here. A non-numeric value throws
            // FormatException before any SQL runs.
            SqlParameter param1 = new SqlParameter("@pnumLiberador", Convert.ToDecimal(pnumLiberador));
            // The client code must match exactly. No reference filter applies, so every product
            // series of the given batch is returned.
            SqlParameter param2 = new SqlParameter("@pcodCliente", pcodCliente);

            // Besides the CargaValeProd columns, the row shape here also carries CodTipoVale,
            // CodCliente and Observacion, each mapped by name onto the caller's type.
            List<ValeLiberadoProductoQrDto> resultado = contexto.Database.SqlQuery<ValeLiberadoProductoQrDto>(sqlCmd, param1, param2).ToList();

            return resultado;
        }

        /// <summary>
        /// The cash-value counterpart of ObtieneReimpreValeProd, with the same unredeemed and
        /// not-yet-expired rules.
        /// </summary>
        public List<ValeLiberadoProductoQrDto> ObtieneReimpreValeValor<ValeLiberadoProductoQrDto>(string pcodCliente, string pnumLiberador, EVNETECEntities contexto)
        {
            string sqlCmd = string.Empty;

            // For example, a voucher whose expiry day equals today's compares equal and is listed,
            // while one that expired the day before compares lower and is left out.
            sqlCmd = @" SELECT V.NumLiberado
                              ,V.CodReferencia
                              ,V.CodCliente
                              ,V.CodTipoVale
                              ,V.CodVale
                              ,T.Descripcion
                              ,V.FechaInicio
                              ,V.FechaExpiracion
                              ,ISNULL(V.Valor,0) AS Valor
                              ,ISNULL(V.FacturaRespaldo,0) AS FacturaRespaldo
                              ,ISNULL(V.CodValeQr,0)  as CodValeQr    
                          FROM [SOLTENIX].[ValesLiberadosVigentes] V
                          JOIN SOLTENIX.TipoVale T ON V.CodTipoVale = T.CodTipoVale
                          WHERE  V.Canjeado=0 and V.NumLiberado =  @pnumLiberador  and V.CodCliente =   @pcodCliente  
                          and V.Valor > 0 and convert(char(8),V.FechaExpiracion,112) >=convert(char(8),GETDATE(),112) ";

            // A null pnumLiberador makes Convert.ToDecimal return 0, so the query looks for batch
            // 0 instead of failing. Non-numeric text still throws FormatException before the SQL
            // runs.
            SqlParameter param1 = new SqlParameter("@pnumLiberador", Convert.ToDecimal(pnumLiberador));
            SqlParameter param2 = new SqlParameter("@pcodCliente", pcodCliente);

            List<ValeLiberadoProductoQrDto> resultado = contexto.Database.SqlQuery<ValeLiberadoProductoQrDto>(sqlCmd, param1, param2).ToList();

            return resultado;
        }

        /// <summary>
        /// Lists the products attached to unredeemed product vouchers of one batch whose start and
        /// expiry days equal the given dates exactly. Time of day is ignored through style 112.
        /// </summary>
        public List<ValeProductoDto> ObtenerProductosValesLiberados<ValeProductoDto>(DateTime pinicio, DateTime pfin, string pcodReferencia, string pcodCliente, int pnumLiberador, EVNETECEntities contexto)
        {
            string sqlCmd = string.Empty;

            // DISTINCT applies to the whole selected row, not only CodProducto. The same product
            // with two different Cantidad values therefore appears twice.
            sqlCmd = @" SELECT DISTINCT( S.CodProducto) AS CodProducto
                                ,S.Articulo
                                ,p.Cantidad
                          FROM [SOLTENIX].[ValesLiberadosVigentes] V
                          LEFT JOIN SOLTENIX.ValesProductos P ON V.CodReferencia = P.CodReferencia  and V.CodVale = P.CodVale
                          INNER JOIN SOLTENIX.StockProducto S ON P.CodProducto = S.CodProducto 
                          WHERE  V.CodReferencia = @pcodReferencia   and V.CodCliente =   @pcodCliente 
                                and V.NumLiberado =  @pnumLiberador   and V.Canjeado=0  and V.Valor = 0 
                                and convert(char(8),V.FechaInicio,112) =convert(char(8),@pinicio,112)
                                and convert(char(8),V.FechaExpiracion,112) =convert(char(8),@pfin,112) ";

            // Passing full DateTime values is enough, because style 112 in the SQL strips the
            // time. A value at 08:00 and one at 23:59 on the same day match alike.
            SqlParameter param1 = new SqlParameter("@pinicio", pinicio);
            SqlParameter param2 = new SqlParameter("@pfin", pfin);
            // Reference, client, batch, the unredeemed state and Valor = 0 all narrow the vouchers
            // before their products are read.
            SqlParameter param3 = new SqlParameter("@pcodReferencia", pcodReferencia);
            // The int batch number is sent as decimal to match how NumLiberado is parameterised in
            // the other queries.
            SqlParameter param4 = new SqlParameter("@pnumLiberador", Convert.ToDecimal(pnumLiberador));
            SqlParameter param5 = new SqlParameter("@pcodCliente", pcodCliente);

            // A voucher without ValesProductos rows contributes nothing. The INNER JOIN to
            // StockProducto needs a non-null P.CodProducto, so the preceding LEFT JOIN cannot keep
            // that voucher.
            List<ValeProductoDto> resultado = contexto.Database.SqlQuery<ValeProductoDto>(sqlCmd, param1, param2, param3, param4, param5).ToList();

            return resultado;
        }

        /// <summary>
        /// Lists every active, unredeemed, unexpired product voucher of a client, newest start date
        /// first. Each row is given a Dato label.
        /// </summary>
        public List<ValeLiberadoProductoQrDto> ObtenerFechaInicioValeProdAll<ValeLiberadoProductoQrDto>(string pcodCliente, EVNETECEntities contexto)
        {
            string sqlCmd = string.Empty;

            // Dato is the start day in day/month/year form (style 103) followed by the lowest and
            // highest unredeemed CodVale of the same client, reference and batch. For example,
            // vouchers 101 to 150 give 'Rango: 101 - 150' after the date. Each subquery finds at
            // least the outer row itself, within a single group, so Dato is never NULL for lack of
            // a range. The range subqueries do not check expiry.
            sqlCmd = @"  SELECT V.NumLiberado
                              ,V.CodReferencia
                              ,V.CodTipoVale
                              ,V.CodVale
                              ,T.Descripcion
                              ,V.FechaInicio
                              ,V.FechaExpiracion
                              ,V.CodCliente
                              ,V.Observacion
                              ,ISNULL(V.Valor,0) AS Valor
                              ,ISNULL(V.FacturaRespaldo,0) AS FacturaRespaldo
                              ,ISNULL(V.CodValeQr,0)  as CodValeQr 
                              ,CONVERT(CHAR(10),V.FechaInicio,103) + ' Rango: ' 
			                  + (SELECT LTRIM(STR(MIN(CodVale))) FROM SOLTENIX.ValesLiberadosVigentes 
				                WHERE Canjeado = 0 AND Valor = 0 AND CodCliente= @pcodCliente
				                AND CodReferencia = V.CodReferencia AND NumLiberado = V.NumLiberado
				                GROUP BY CodReferencia,CodCliente,VALOR) + ' - ' +
				                (SELECT LTRIM(STR(MAX(CodVale))) FROM SOLTENIX.ValesLiberadosVigentes 
				                WHERE Canjeado = 0 AND VALOR = 0 AND CodCliente= @pcodCliente
				                AND CodReferencia = V.CodReferencia AND NumLiberado = V.NumLiberado
				                GROUP BY CodReferencia,CodCliente,Valor) AS Dato

                          FROM [SOLTENIX].[ValesLiberadosVigentes] V
                          JOIN SOLTENIX.TipoVale T ON V.CodTipoVale = T.CodTipoVale                          
                          WHERE V.Canjeado = 0  and V.VALOR = 0  and V.CodCliente =  @pcodCliente 
                          and convert(char(8),V.FechaExpiracion,112) >=  convert(char(8),GETDATE(),112) 
                          ORDER BY V.FechaInicio desc ";

            // One parameter serves the outer WHERE and both range subqueries, because they all use
            // the name @pcodClient.
            SqlParameter param1 = new SqlParameter("@pcodCliente", pcodCliente);

            // Rows come newest FechaInicio first. Rows with the same start value have no defined
            // order, since ORDER BY has a single key.
            List<ValeLiberadoProductoQrDto> resultado = contexto.Database.SqlQuery<ValeLiberadoProductoQrDto>(sqlCmd, param1).ToList();

            return resultado;
        }

        /// <summary>
        /// The cash-value (Valor &gt; 0) version of ObtenerFechaInicioValeProdAll, with the same
        /// Dato label.
        /// </summary>
        public List<ValeLiberadoProductoQrDto> ObtenerFechaInicioValeValorAll<ValeLiberadoProductoQrDto>(string pcodCliente, EVNETECEntities contexto)
        {
            string sqlCmd = string.Empty;

            // Dato uses the same day/month/year plus 'Rango' format as the product listing. Its
            // bounds are taken over unredeemed cash vouchers of the row's client, reference and
            // batch.
            sqlCmd = @"  SELECT V.NumLiberado
                              ,V.CodReferencia
                              ,V.CodTipoVale
                              ,V.CodVale
                              ,T.Descripcion
                              ,V.FechaInicio
                              ,V.FechaExpiracion
                              ,V.CodCliente
                              ,V.Observacion
                              ,ISNULL(V.Valor,0) AS Valor
                              ,ISNULL(V.FacturaRespaldo,0) AS FacturaRespaldo
                              ,ISNULL(V.CodValeQr,0)  as CodValeQr 
                              ,CONVERT(CHAR(10),V.FechaInicio,103) + ' Rango: ' 
			                  + (SELECT LTRIM(STR(MIN(CodVale))) FROM SOLTENIX.ValesLiberadosVigentes 
				                WHERE Canjeado = 0 AND Valor > 0 AND CodCliente= @pcodCliente
				                AND CodReferencia = V.CodReferencia AND NumLiberado = V.NumLiberado
				                GROUP BY CodReferencia,CodCliente,VALOR) + ' - ' +
				                (SELECT LTRIM(STR(MAX(CodVale))) FROM SOLTENIX.ValesLiberadosVigentes 
				                WHERE Canjeado = 0 AND VALOR > 0 AND CodCliente= @pcodCliente
				                AND CodReferencia = V.CodReferencia AND NumLiberado = V.NumLiberado
				                GROUP BY CodReferencia,CodCliente,Valor) AS Dato

                          FROM [SOLTENIX].[ValesLiberadosVigentes] V
                          JOIN SOLTENIX.TipoVale T ON V.CodTipoVale = T.CodTipoVale 
                          WHERE V.Canjeado = 0  and V.VALOR > 0  and V.CodCliente =  @pcodCliente 
                          and convert(char(8),V.FechaExpiracion,112) >=  convert(char(8),GETDATE(),112) 
                          ORDER BY V.FechaInicio desc ";

            // One row is returned per voucher, so a batch of 50 unredeemed, unexpired cash
            // vouchers for the client yields 50 rows.
            SqlParameter param1 = new SqlParameter("@pcodCliente", pcodCliente);

            List<ValeLiberadoProductoQrDto> resultado = contexto.Database.SqlQuery<ValeLiberadoProductoQrDto>(sqlCmd, param1).ToList();

            return resultado;
        }

        /// <summary>
        /// The same as ObtenerFechaInicioValeProdAll but without CodVale, Valor and CodValeQr, so
        /// DISTINCT can collapse the vouchers of a batch into fewer rows. Rows still differ when
        /// start date, expiry or observation differ within a batch.
        /// </summary>
        public List<ValeLiberadoProductoQrDto> ObtenerFechaInicioValeProd<ValeLiberadoProductoQrDto>(string pcodCliente, EVNETECEntities contexto)
        {
            string sqlCmd = string.Empty;

            // DISTINCT applies to the whole selected row despite the parentheses around
            // NumLiberado. For example, 50 vouchers of a batch that share start date, expiry,
            // observation and invoice collapse into one row. The lines that start with -- are SQL
            // comments inside the text and add no columns.
            sqlCmd = @"  SELECT DISTINCT(V.NumLiberado) AS NumLiberado
                              ,V.CodReferencia
                              ,V.CodTipoVale
                              --,0 AS CodVale
                              ,T.Descripcion
                              ,V.FechaInicio
                              ,V.FechaExpiracion
                              ,V.CodCliente
                              ,V.Observacion
                              --,V.Valor
                              ,ISNULL(V.FacturaRespaldo,0) AS FacturaRespaldo
                              --,0  as CodValeQr
                              ,CONVERT(CHAR(10),V.FechaInicio,103) + ' Rango: ' 
			                  + (SELECT LTRIM(STR(MIN(CodVale))) FROM SOLTENIX.ValesLiberadosVigentes 
				                WHERE Canjeado = 0 AND Valor = 0 AND CodCliente= @pcodCliente
				                AND CodReferencia = V.CodReferencia AND NumLiberado = V.NumLiberado
				                GROUP BY CodReferencia,CodCliente,VALOR) + ' - ' +
				                (SELECT LTRIM(STR(MAX(CodVale))) FROM SOLTENIX.ValesLiberadosVigentes 
				                WHERE Canjeado = 0 AND VALOR = 0 AND CodCliente= @pcodCliente
				                AND CodReferencia = V.CodReferencia AND NumLiberado = V.NumLiberado
				                GROUP BY CodReferencia,CodCliente,Valor) AS Dato

                          FROM [SOLTENIX].[ValesLiberadosVigentes] V
                          JOIN SOLTENIX.TipoVale T ON V.CodTipoVale = T.CodTipoVale                          
                          WHERE V.Canjeado = 0  and V.VALOR = 0  and V.CodCliente =  @pcodCliente 
                          and convert(char(8),V.FechaExpiracion,112) >=  convert(char(8),GETDATE(),112) 
                          ORDER BY V.FechaInicio desc ";

            // The single client parameter is read by the outer WHERE and by both Dato subqueries.
            // Batches come back newest start date first.
            SqlParameter param1 = new SqlParameter("@pcodCliente", pcodCliente);

            List<ValeLiberadoProductoQrDto> resultado = contexto.Database.SqlQuery<ValeLiberadoProductoQrDto>(sqlCmd, param1).ToList();

            return resultado;
        }

        /// <summary>
        /// The cash-value version of ObtenerFechaInicioValeProd. It keeps Valor, so batches that
        /// mix amounts give one row per distinct amount.
        /// </summary>
        public List<ValeLiberadoProductoQrDto> ObtenerFechaInicioValeValor<ValeLiberadoProductoQrDto>(string pcodCliente, EVNETECEntities contexto)
        {
            string sqlCmd = string.Empty;

            // Because Valor is part of each distinct row, a batch that holds vouchers of 100 and
            // of 200 comes back as two rows rather than one.
            sqlCmd = @"  SELECT DISTINCT(V.NumLiberado) AS NumLiberado
                              ,V.CodReferencia
                              ,V.CodTipoVale
                              --,0 AS CodVale
                              ,T.Descripcion
                              ,V.FechaInicio
                              ,V.FechaExpiracion
                              ,V.CodCliente
                              ,V.Observacion
                              ,ISNULL(V.Valor,0) AS Valor
                              ,ISNULL(V.FacturaRespaldo,0) AS FacturaRespaldo
                             -- ,0  as CodValeQr 
                              ,CONVERT(CHAR(10),V.FechaInicio,103) + ' Rango: ' 
			                  + (SELECT LTRIM(STR(MIN(CodVale))) FROM SOLTENIX.ValesLiberadosVigentes 
				                WHERE Canjeado = 0 AND Valor > 0 AND CodCliente= @pcodCliente
				                AND CodReferencia = V.CodReferencia AND NumLiberado = V.NumLiberado
				                GROUP BY CodReferencia,CodCliente,VALOR) + ' - ' +
				                (SELECT LTRIM(STR(MAX(CodVale))) FROM SOLTENIX.ValesLiberadosVigentes 
				                WHERE Canjeado = 0 AND VALOR > 0 AND CodCliente= @pcodCliente
				                AND CodReferencia = V.CodReferencia AND NumLiberado = V.NumLiberado
				                GROUP BY CodReferencia,CodCliente,Valor) AS Dato

                          FROM [SOLTENIX].[ValesLiberadosVigentes] V
                          JOIN SOLTENIX.TipoVale T ON V.CodTipoVale = T.CodTipoVale 
                          WHERE V.Canjeado = 0  and V.VALOR > 0  and V.CodCliente =  @pcodCliente 
                          and convert(char(8),V.FechaExpiracion,112) >=  convert(char(8),GETDATE(),112) 
                          ORDER BY V.FechaInicio desc ";

            SqlParameter param1 = new SqlParameter("@pcodCliente", pcodCliente);

            // The output shape matches ObtenerFechaInicioValeProd plus Valor, mapped by name onto
            // the caller's type argument.
            List<ValeLiberadoProductoQrDto> resultado = contexto.Database.SqlQuery<ValeLiberadoProductoQrDto>(sqlCmd, param1).ToList();

            return resultado;
        }

        /// <summary>
        /// Returns the distinct clients that hold active vouchers of one kind: product when
        /// filtroProd is true, cash value otherwise. NULL and empty client codes are excluded.
        /// </summary>
        public List<ValesLiberadoVigenteDto> ObtenerListaClientesVigente<ValesLiberadoVigenteDto>(bool filtroProd, EVNETECEntities contexto)
        {
            // Stays null only until a branch assigns it. Both branches always run a query, so the
            // method returns a list.
            List<ValesLiberadoVigenteDto> resultado = null;

            // With the LEFT JOIN, a client missing from ClientesCuentasPorCobrar still appears,
            // but with a NULL Descripcion and RazonSocial. A NULL Paterno also makes the whole
            // Descripcion NULL.
            if (filtroProd)
                resultado = contexto.Database.SqlQuery<ValesLiberadoVigenteDto>(@"SELECT DISTINCT(V.CodCliente) CodCliente, Nombres +' ' +Paterno as Descripcion,c.RazonSocial
                                                                                     FROM  SOLTENIX.ValesLiberadosVigentes V
                                                                                    left join SOLTENIX.ClientesCuentasPorCobrar C on V.CodCliente=C.CodCliente
                                                                                    WHERE V.CodCliente is not null and V.CodCliente !='' and V.valor=0").ToList();
            else
                resultado = contexto.Database.SqlQuery<ValesLiberadoVigenteDto>(@"SELECT DISTINCT(V.CodCliente) CodCliente, Nombres +' ' +Paterno as Descripcion,c.RazonSocial
                                                                                     FROM  SOLTENIX.ValesLiberadosVigentes V
                                                                                    left join SOLTENIX.ClientesCuentasPorCobrar C on V.CodCliente=C.CodCliente
                                                                                    WHERE V.CodCliente is not null and V.CodCliente !='' and V.valor > 0").ToList();

            // DISTINCT covers CodCliente, Descripcion and RazonSocial together. A client code
            // matched by two ClientesCuentasPorCobrar rows with different names therefore appears
            // twice.
            return resultado;
        }

        /// <summary>
        /// Checks redemption for a product voucher. Presence in the active table is read as not
        /// redeemed (false); only a voucher found in ValesLiberados instead is read as redeemed
        /// (true).
        /// </summary>
        public bool VerificaCanjeSerie(string codCliente, string codReferencia, int vale, EVNETECEntities contexto)
        {
            // False is also the answer when the voucher is in neither table, so this result alone
            // cannot tell an unknown voucher from an active one.
            bool retornar = false;

            // The active table is checked first, so a voucher that sits in both tables reads as
            // not redeemed.
            var resultado1 = contexto.ValesLiberadosVigentes.Where(x => x.CodCliente == codCliente && x.CodReferencia == codReferencia && x.CodVale == vale && x.Valor == 0).FirstOrDefault();

            if (resultado1 != null)
            {
                retornar = false;
            }
            else
            {
                // The redeemed test does not read the Canjeado column. Being in ValesLiberados
                // with this client, reference, number and Valor = 0 is enough.
                var resultado2 = contexto.ValesLiberados.Where(x => x.CodCliente == codCliente && x.CodReferencia == codReferencia && x.CodVale == vale && x.Valor == 0).FirstOrDefault();

                if (resultado2 != null)
                {
                    retornar = true;
                }
            }

            return retornar;
        }

        /// <summary>
        /// The same redemption check as VerificaCanjeSerie, for cash-value vouchers.
        /// </summary>
        public bool VerificaCanjeClie(string codCliente, string codReferencia, int vale, EVNETECEntities contexto)
        {
            // For example, voucher 25 present in ValesLiberados with Valor 50 and absent from the
            // active table returns true. The same voucher with Valor 0 matches neither query and
            // returns false.
            bool retornar = false;

            // Valor > 0 keeps a product voucher with the same number out of this check.
            var resultado1 = contexto.ValesLiberadosVigentes.Where(x => x.CodCliente == codCliente && x.CodReferencia == codReferencia && x.CodVale == vale && x.Valor > 0).FirstOrDefault();

            if (resultado1 != null)
            {
                retornar = false;
            }
            else
            {
                var resultado2 = contexto.ValesLiberados.Where(x => x.CodCliente == codCliente && x.CodReferencia == codReferencia && x.CodVale == vale && x.Valor > 0).FirstOrDefault();

                if (resultado2 != null)
                {
                    retornar = true;
                }
            }

            return retornar;
        }

        /// <summary>
        /// Builds the product lines of a single product voucher. When pCanjeado is true, it reads
        /// redeemed vouchers from ValesLiberados, tied to an invoice on pfecha at branch pSucursal.
        /// Otherwise it reads unredeemed ones from the active table.
        /// </summary>
        public List<ValeProductoCanjeadoDto> ObtieneValesProductosCanjeados<ValeProductoCanjeadoDto>(string pSerie, int pnumVale, DateTime pfecha, string pSucursal, bool pCanjeado, EVNETECEntities contexto)
        {
            string sqlCmd = string.Empty;

            // pCanjeado picks both the table and the statement. The two statements return the same
            // columns in the same order, so one mapping type serves both.
            if (pCanjeado)
            {
                // Redeemed rows need an invoice whose reference and voucher number match and whose
                // day equals pfecha's day. The voucher must also be unvoided, authorised and
                // recorded at branch pSucursal.
                sqlCmd = @" SELECT A.CodReferencia
                                ,A.CodVale
                                ,RTRIM(D.Nombres) + ' ' + RTRIM(D.Paterno) as Nombre
                                ,C.Articulo
                                ,B.Cantidad
                                ,D.CodCliente
                                ,A.NumCanje
                                ,A.CodSucursal as CodSucursalCanjeado
                                ,F.Fecha AS FechaFactura
                                ,C.CodProducto
                               
                          FROM [SOLTENIX].[ValesLiberados] A
                          INNER JOIN SOLTENIX.ValesProductos B ON A.CodReferencia = B.CodReferencia  and A.CodVale = B.CodVale
                          INNER JOIN SOLTENIX.StockProducto C ON B.CodProducto = C.CodProducto 
                          INNER JOIN SOLTENIX.ClientesCuentasPorCobrar D ON A.CodCliente = D.CodCliente 
						  INNER JOIN SOLTENIX.Factur F ON A.CodReferencia = F.CodReferencia  and A.CodVale = F.CodVale
                                      and convert(char(8),F.Fecha,112) = convert(char(8),@pfecha,112)
                          WHERE  A.CodReferencia = @pSerie   and A.CodVale=   @pnumVale
                                and A.Anulado =  0  and A.Autorizado=1  and A.Valor = 0                                
                                and A.CodSucursal = @pSucursal  and A.Canjeado=1
                    ";
            }
            else
            {
                // NumCanje is fixed to 0 here. The voucher must still be unvoided, authorised and
                // unredeemed, but no branch or date condition applies.
                sqlCmd = @" SELECT A.CodReferencia
                                ,A.CodVale
                                ,RTRIM(D.Nombres) + ' ' + RTRIM(D.Paterno) as Nombre
                                ,C.Articulo
                                ,B.Cantidad
                                ,D.CodCliente
                                ,0 as NumCanje
                                ,@pSucursal as CodSucursalCanjeado
                                ,@pfecha as FechaFactura
                                ,C.CodProducto
                               
                          FROM [SOLTENIX].[ValesLiberadosVigentes] A
                          INNER JOIN SOLTENIX.ValesProductos B ON A.CodReferencia = B.CodReferencia  and A.CodVale = B.CodVale
                          INNER JOIN SOLTENIX.StockProducto C ON B.CodProducto = C.CodProducto 
                          INNER JOIN SOLTENIX.ClientesCuentasPorCobrar D ON A.CodCliente = D.CodCliente 
                          WHERE  A.CodReferencia = @pSerie   and A.CodVale=   @pnumVale
                                and A.Anulado =  0  and A.Autorizado=1  and A.Valor = 0   and A.Canjeado = 0 
                             ";
            }

            SqlParameter param1 = new SqlParameter("@pSerie ", pSerie);
            SqlParameter param2 = new SqlParameter("@pnumVale", pnumVale);
            // In the unredeemed branch, @pfecha and @pSucursal are used only as output columns,
            // never as filters.
            SqlParameter param3 = new SqlParameter("@pfecha", pfecha);
            SqlParameter param4 = new SqlParameter("@pSucursal", pSucursal);

            // All joins are INNER, so a voucher whose client, product line or stock record is
            // missing returns no row. One row comes back per product line of the voucher.
            List<ValeProductoCanjeadoDto> resultado = contexto.Database.SqlQuery<ValeProductoCanjeadoDto>(sqlCmd, param1, param2, param3, param4).ToList();

            return resultado;
        }

        /// <summary>
        /// Lists the active, unvoided, unredeemed vouchers of one client and reference for
        /// revalidation. The online-voucher reference is always excluded.
        /// </summary>
        public List<RevalidacionValeDto> ObtieneValesVigentesPorFiltro<RevalidacionValeDto>(string pIdCliente, string pCodRefrencia, int pValeIni, int pValeFin, int pFacturaResp, string pCodReferenciaValeOnline, EVNETECEntities contexto)
        {

            // Zero means 'no limit' for the three numeric filters. For example, pValeIni 0 with
            // pValeFin 120 returns vouchers up to 120, and pFacturaResp 0 ignores the backing
            // invoice. Both ends of the voucher range are inclusive.
            string sqlCmd = @" SELECT val.[CodReferencia]
                                  ,val.[CodVale]
                                  ,val.[CodCliente]
	                              ,CONCAT(cli.Nombres,' ',isnull(cli.Paterno,''), ' ', isnull(cli.Materno,'') ) as Cliente
	                              ,val.[CodTipoVale] as Tipo     
                                  ,val.[FechaInicio] as FechaEmision
                                  ,val.[FechaExpiracion]  as FechaVigencia
                              FROM [SOLTENIX].[ValesLiberadosVigentes] val,
                              SOLTENIX.ClientesCuentasPorCobrar cli
                              where val.CodCliente = cli.CodCliente
                              and val.CodCliente = @pidCliente
                              and val.CodReferencia = @pCodRefrencia 
                              and (val.CodVale >= @ValeIni or @ValeIni = 0) 
                              and (val.CodVale <= @ValeFin or @ValeFin = 0)
                              and (val.FacturaRespaldo = @Factura or @Factura = 0)
                              and val.Anulado = 0
                              and val.Canjeado = 0
                              and val.CodReferencia != @pCodReferenciaOnline ";


            // The comma join with an equality in WHERE behaves as an inner join, so a client
            // missing from ClientesCuentasPorCobrar yields no rows.
            SqlParameter param1 = new SqlParameter("@pidCliente ", pIdCliente);
            // CONCAT treats NULL as an empty string and ISNULL already blanks a missing surname,
            // so Cliente is never NULL.
            SqlParameter param2 = new SqlParameter("@pCodRefrencia", pCodRefrencia);
            SqlParameter param3 = new SqlParameter("@ValeIni", pValeIni);
            SqlParameter param4 = new SqlParameter("@ValeFin", pValeFin);
            SqlParameter param5 = new SqlParameter("@Factura", pFacturaResp);
            // If pCodRefrencia equals pCodReferenciaValeOnline, the equality and inequality tests
            // on CodReferencia contradict each other and the result is empty.
            SqlParameter param6 = new SqlParameter("@pCodReferenciaOnline", pCodReferenciaValeOnline);

            List<RevalidacionValeDto> resultado = contexto.Database.SqlQuery<RevalidacionValeDto>(sqlCmd, param1, param2, param3, param4, param5,param6).ToList();

            return resultado;

        }

        /// <summary>
        /// The cash-value expiry report for the vouchers expiring on pfechaV's calendar day.
        /// pAnulado picks the voided rows; otherwise pcanje picks redeemed or unredeemed rows.
        /// </summary>
        public List<ValeLiberadoReporteDto> ValesValorVencimientoReport<ValeLiberadoReporteDto>(DateTime pfechaV, bool pcanje, string pCodSuc, string pCodCliente, bool pAnulado, EVNETECEntities contexto)
        {
            // pcanje matters only when pAnulado is false. The voided path builds its statement
            // without reading it.
            string sqlCmd = string.Empty;

            // The voided branch reports only unredeemed rows (Canjeado = 0) and filters the branch
            // on Sucursales SU1, joined to the requested branch, rather than on the voucher's own
            // branch.
            if (pAnulado == true)
            {
                // V.Anulado = @pAnulado is true on this path, so only voided, unredeemed cash
                // vouchers from ValesLiberados expiring on the chosen day appear. Passing '' for
                // pCodSuc or pCodCliente turns that filter off through its OR clause.
                sqlCmd = @"
                        SELECT V.[NumLiberado] AS NUM_LIBERADO
		                      ,V.CodReferencia AS COD_REFERENCIA
		                      ,V.CodCliente AS COD_CLIENTE
		                      ,C.RazonSocial AS RAZON_SOCIAL
		                      ,V.CodVale AS COD_VALE
		                      ,T.Descripcion AS DESCRIPCION
		                      ,V.FechaInicio AS FECHA_INICIO
		                      ,V.FechaExpiracion AS FECHA_EXPIRACION
		                      ,ISNULL(V.Valor,0) AS VALOR
		                      ,ISNULL(V.FacturaRespaldo,0) AS FACTURA_RESPALDO
		                      ,C.Nombres + ' ' + C.Paterno + ' ' + C.Materno AS NOMBRES
		                      ,V.Observacion AS OBSERVACION   
		                      ,case when V.Canjeado =1 then 'CANJEADO' else 'NO CANJEADO' end as CANJE
	                          ,SC.NombreSucursal AS SUC_CANJE
	                          ,SU1.NombreSucursal AS SUCURSAL
	                          ,CASE WHEN V.CodValeQr IS NULL	THEN ''	ELSE 'VALE QR'	END AS TipoCanje
		                      FROM [SOLTENIX].[ValesLiberados] V
			                     left join [SOLTENIX].TipoVale T ON V.CodTipoVale = T.CodTipoVale
			                     left join SOLTENIX.ClientesCuentasPorCobrar C ON V.CodCliente = C.CodCliente
			                      left join SOLTENIX.Sucursales SC ON V.CodSucursal = SC.CodSucursal
			                     left join SOLTENIX.Sucursales SU1 ON SU1.CodSucursal = @pCodSuc
			                     WHERE V.Valor > 0
			                     and V.Canjeado = 0  
			                     and (SU1.CodSucursal = @pCodSuc or @pCodSuc='')			
			                     and  convert(varchar(8),V.FechaExpiracion,112)=convert(varchar(8), @pfechaV,112)
			                     and (V.CodCliente = @pCodCliente or @pCodCliente='')
			                     and V.Anulado = @pAnulado 
		                     ORDER BY V.CodVale
                                ";
            }
            else
            {
                // In the non-voided branches, the branch filter uses V.CodSucursal, the branch
                // recorded on the voucher itself.
                if (pcanje)
                {
                    // Redeemed, unvoided cash vouchers of ValesLiberados expiring on pfechaV's
                    // day. This statement and the next return no TipoCanje column, which the
                    // voided query does.
                    sqlCmd = @"
                            SELECT V.[NumLiberado] AS NUM_LIBERADO
		                          ,V.CodReferencia AS COD_REFERENCIA
		                          ,V.CodCliente AS COD_CLIENTE
		                          ,C.RazonSocial AS RAZON_SOCIAL
		                          ,V.CodVale AS COD_VALE
		                          ,T.Descripcion AS DESCRIPCION
		                          ,V.FechaInicio AS FECHA_INICIO
		                          ,V.FechaExpiracion AS FECHA_EXPIRACION
		                          ,ISNULL(V.Valor,0) AS VALOR
		                          ,ISNULL(V.FacturaRespaldo,0) AS FACTURA_RESPALDO
		                          ,C.Nombres + ' ' + C.Paterno + ' ' + C.Materno AS NOMBRES
		                          ,V.Observacion AS OBSERVACION   
		                          ,case when V.Canjeado =1 then 'CANJEADO' else 'NO CANJEADO' end as CANJE
	                              ,SC.NombreSucursal AS SUC_CANJE
	                              ,SU1.NombreSucursal AS SUCURSAL
	                           FROM [SOLTENIX].[ValesLiberados] V
			                         left join [SOLTENIX].TipoVale T ON V.CodTipoVale = T.CodTipoVale
			                         left join SOLTENIX.ClientesCuentasPorCobrar C ON V.CodCliente = C.CodCliente
			                         left join SOLTENIX.Sucursales SC ON V.CodSucursal = SC.CodSucursal
			                         left join SOLTENIX.Sucursales SU1 ON V.CodSucursal = SU1.CodSucursal
			                         WHERE V.Valor > 0
			                         and V.Canjeado = 1
			                         and (V.CodSucursal  = @pCodSuc or @pCodSuc='')			
			                         and  convert(varchar(8),V.FechaExpiracion,112)=convert(varchar(8), @pfechaV,112)
			                         and (V.CodCliente = @pCodCliente or @pCodCliente='')
			                         and V.Anulado = @pAnulado  
		                         ORDER BY V.CodVale
                                ";
                }
                else
                {
                    // The unredeemed, unvoided query also reads ValesLiberados, not the active
                    // table, with Canjeado = 0 and Anulado = 0.
                    sqlCmd = @"
                            SELECT V.[NumLiberado] AS NUM_LIBERADO
		                          ,V.CodReferencia AS COD_REFERENCIA
		                          ,V.CodCliente AS COD_CLIENTE
		                          ,C.RazonSocial AS RAZON_SOCIAL
		                          ,V.CodVale AS COD_VALE
		                          ,T.Descripcion AS DESCRIPCION
		                          ,V.FechaInicio AS FECHA_INICIO
		                          ,V.FechaExpiracion AS FECHA_EXPIRACION
		                          ,ISNULL(V.Valor,0) AS VALOR
		                          ,ISNULL(V.FacturaRespaldo,0) AS FACTURA_RESPALDO
		                          ,C.Nombres + ' ' + C.Paterno + ' ' + C.Materno AS NOMBRES
		                          ,V.Observacion AS OBSERVACION   
		                          ,case when V.Canjeado =1 then 'CANJEADO' else 'NO CANJEADO' end as CANJE
	                              ,SC.NombreSucursal AS SUC_CANJE
	                              ,SU1.NombreSucursal AS SUCURSAL
	                           FROM [SOLTENIX].[ValesLiberados] V
			                         left join [SOLTENIX].TipoVale T ON V.CodTipoVale = T.CodTipoVale
			                         left join SOLTENIX.ClientesCuentasPorCobrar C ON V.CodCliente = C.CodCliente
			                         left join SOLTENIX.Sucursales SC ON V.CodSucursal = SC.CodSucursal
			                         left join SOLTENIX.Sucursales SU1 ON V.CodSucursal = SU1.CodSucursal
			                         WHERE V.Valor > 0
			                         and V.Canjeado = 0 
                                     and (V.CodSucursal  = @pCodSuc or @pCodSuc='')			
			                         and  convert(varchar(8),V.FechaExpiracion,112)=convert(varchar(8), @pfechaV,112)
			                         and (V.CodCliente = @pCodCliente or @pCodCliente='')
			                         and V.Anulado = @pAnulado  
		                         ORDER BY V.CodVale
                                ";
                }
            }


            // A full DateTime is passed, but every branch uses only its yyyymmdd part, so any time
            // of day selects the same vouchers.
            SqlParameter param1 = new SqlParameter("@pfechaV", pfechaV);
            // A bool pAnulado is sent as a bit parameter, matching the V.Anulado = @pAnulado
            // comparison in every branch.
            SqlParameter param2 = new SqlParameter("@pCodSuc ", pCodSuc);
            SqlParameter param3 = new SqlParameter("@pCodCliente", pCodCliente);
            SqlParameter param4 = new SqlParameter("@pAnulado", pAnulado);


            // Every branch orders by CodVale. The four parameters are sent to all branches, and
            // each statement references all of them.
            List<ValeLiberadoReporteDto> resultado = contexto.Database.SqlQuery<ValeLiberadoReporteDto>(sqlCmd, param1, param2, param3, param4).ToList();

            return resultado;

        }

        /// <summary>
        /// The cash-value issue report over a start-date range [pfechaIni, pfechaFin], compared by
        /// calendar day and inclusive at both ends. For example, the range from day 1 to day 1
        /// returns only vouchers issued on day 1.
        /// </summary>
        public List<ValeLiberadoReporteDto> ValesValorReport<ValeLiberadoReporteDto>(DateTime pfechaIni, DateTime pfechaFin, bool pcanje, string pCodSuc, string pCodCliente, bool pAnulado, EVNETECEntities contexto)
        {
            string sqlCmd = string.Empty;

            if (pAnulado == true)
            {
                // Voided, unredeemed cash vouchers issued within the day range. The FechaInicio
                // test uses >= and <= on yyyymmdd strings, so both ends are inclusive.
                sqlCmd = @"
                            SELECT V.[NumLiberado] AS NUM_LIBERADO  
		                          ,V.CodReferencia AS COD_REFERENCIA
		                          ,V.CodCliente AS COD_CLIENTE
		                          ,C.RazonSocial AS RAZON_SOCIAL
		                          ,V.CodVale AS COD_VALE
		                          ,T.Descripcion AS DESCRIPCION
		                          ,V.FechaInicio AS FECHA_INICIO
		                          ,V.FechaExpiracion AS FECHA_EXPIRACION
		                          ,ISNULL(V.Valor,0) AS VALOR
		                          ,ISNULL(V.FacturaRespaldo,0) AS FACTURA_RESPALDO
		                          ,C.Nombres + ' ' + C.Paterno + ' ' + C.Materno AS NOMBRES
		                          ,V.Observacion AS OBSERVACION   
		                          ,case when V.Canjeado =1 then 'CANJEADO' else 'NO CANJEADO' end as CANJE
	                              ,SC.NombreSucursal AS SUC_CANJE
	                              ,SU1.NombreSucursal AS SUCURSAL
	                              ,CASE WHEN V.CodValeQr IS NULL	THEN ''	ELSE 'VALE QR'	END AS TIPOCANJE
		                          FROM [SOLTENIX].[ValesLiberados] V
			                         left join [SOLTENIX].TipoVale T ON V.CodTipoVale = T.CodTipoVale
			                         left join SOLTENIX.ClientesCuentasPorCobrar C ON V.CodCliente = C.CodCliente
			                         left join SOLTENIX.Sucursales SC ON V.CodSucursal = SC.CodSucursal
			                         left join SOLTENIX.Sucursales SU1 ON SU1.CodSucursal = @pCodSuc
			                         WHERE V.Valor > 0
			                         and V.Canjeado = 0 
			                         and (SU1.CodSucursal = @pCodSuc or @pCodSuc='')			
			                         and  convert(varchar(8),V.FechaInicio,112) >= convert(varchar(8), @pfechaIni,112) and convert(varchar(8),V.FechaInicio,112) <= convert(varchar(8), @pfechaFin,112)
			                         and (V.CodCliente = @pCodCliente or @pCodCliente='')
			                         and V.Anulado = @pAnulado 
		                         ORDER BY V.CodVale
                                ";
            }
            else
            {
                // Redeemed cash vouchers are filtered by the date of their invoice (Factur.Fecha)
                // rather than by issue date, and the INNER JOIN drops any voucher without an
                // invoice. SUCURSAL is fixed to '' here because SU1 is not joined.
                if (pcanje)
                {
                    // For example, with a range from the 1st to the 5th, a voucher issued earlier
                    // but invoiced on the 3rd is listed, while one issued on the 3rd but invoiced
                    // on the 6th is not.
                    sqlCmd = @"
                            SELECT V.[NumLiberado] AS NUM_LIBERADO
		                      ,V.CodReferencia AS COD_REFERENCIA
		                      ,V.CodCliente AS COD_CLIENTE
		                      ,C.RazonSocial AS RAZON_SOCIAL
		                      ,V.CodVale AS COD_VALE
		                      ,T.Descripcion AS DESCRIPCION
		                      ,V.FechaInicio AS FECHA_INICIO
		                      ,V.FechaExpiracion AS FECHA_EXPIRACION
		                      ,ISNULL(V.Valor,0) AS VALOR
		                      ,ISNULL(V.FacturaRespaldo,0) AS FACTURA_RESPALDO
                              ,V.Canjeado AS CANJEADO
		                      ,C.Nombres + ' ' + C.Paterno + ' ' + C.Materno AS NOMBRES
		                      ,V.Observacion AS OBSERVACION   
		                      ,case when V.Canjeado =1 then 'CANJEADO' else 'NO CANJEADO' end as CANJE
	                          ,SC.NombreSucursal AS SUC_CANJE
	                          ,'' AS SUCURSAL
	                          ,CASE WHEN V.CodValeQr IS NULL	THEN ''	ELSE 'VALE QR'	END AS TIPOCANJE
	                       FROM [SOLTENIX].[ValesLiberados] V
			                     left join [SOLTENIX].TipoVale T ON V.CodTipoVale = T.CodTipoVale
			                     left join SOLTENIX.ClientesCuentasPorCobrar C ON V.CodCliente = C.CodCliente
			                     left join SOLTENIX.Sucursales SC ON V.CodSucursal = SC.CodSucursal
                                 inner join SOLTENIX.Factur F ON V.IdFactur= F.IdFactur 			 
			                     WHERE V.Valor > 0
			                     and V.Canjeado = 1
			                     and (V.CodSucursal  = @pCodSuc or @pCodSuc='')			
			                     and (convert (char(8),F.Fecha,112) between convert(char(8),@pfechaIni,112) and convert(char(8),@pfechaFin,112))
			                     and (V.CodCliente = @pCodCliente or @pCodCliente='')
			                     and V.Anulado = @pAnulado  
		                     ORDER BY V.CodVale
                                ";
                }
                else
                {
                    // Unredeemed cash vouchers are read from the active table, filtered by issue
                    // date, with no expiry check.
                    sqlCmd = @"
                            SELECT V.[NumLiberado] AS NUM_LIBERADO
		                      ,V.CodReferencia AS COD_REFERENCIA
		                      ,V.CodCliente AS COD_CLIENTE
		                      ,C.RazonSocial AS RAZON_SOCIAL
		                      ,V.CodVale AS COD_VALE
		                      ,T.Descripcion AS DESCRIPCION
		                      ,V.FechaInicio AS FECHA_INICIO
		                      ,V.FechaExpiracion AS FECHA_EXPIRACION
		                      ,ISNULL(V.Valor,0) AS VALOR
		                      ,ISNULL(V.FacturaRespaldo,0) AS FACTURA_RESPALDO
                              ,V.Canjeado AS CANJEADO
		                      ,C.Nombres + ' ' + C.Paterno + ' ' + C.Materno AS NOMBRES
		                      ,V.Observacion AS OBSERVACION   
		                      ,case when V.Canjeado =1 then 'CANJEADO' else 'NO CANJEADO' end as CANJE
	                          ,SC.NombreSucursal AS SUC_CANJE
	                          ,SU1.NombreSucursal AS SUCURSAL
	                          ,CASE WHEN V.CodValeQr IS NULL	THEN ''	ELSE 'VALE QR'	END AS TIPOCANJE
	                       FROM [SOLTENIX].[ValesLiberadosVigentes] V
			                     left join [SOLTENIX].TipoVale T ON V.CodTipoVale = T.CodTipoVale
			                     left join SOLTENIX.ClientesCuentasPorCobrar C ON V.CodCliente = C.CodCliente
			                     left join SOLTENIX.Sucursales SC ON V.CodSucursal  = SC.CodSucursal
                                 left join SOLTENIX.Sucursales SU1 ON V.CodSucursal = SU1.CodSucursal
			                     WHERE V.Valor > 0
			                     and V.Canjeado = 0
			                     and (V.CodSucursal  = @pCodSuc or @pCodSuc='')			
			                     and  convert(varchar(8),V.FechaInicio,112) >= convert(varchar(8), @pfechaIni,112) 
                                 and convert(varchar(8),V.FechaInicio,112) <= convert(varchar(8), @pfechaFin,112)
                                 --AND convert(varchar(8),V.FechaExpiracion,112) >= convert(varchar(8),GETDATE(),112)
			                     and (V.CodCliente = @pCodCliente or @pCodCliente='')
			                     and V.Anulado = @pAnulado  
		                     ORDER BY V.CodVale
                                ";
                }
            }

            // Both range ends are passed as full DateTime values, and the SQL keeps only their
            // day. A pfechaFin at 00:00 therefore still includes that whole day.
            SqlParameter param1 = new SqlParameter("@pfechaIni", pfechaIni);
            SqlParameter param2 = new SqlParameter("@pfechaFin", pfechaFin);
            SqlParameter param3 = new SqlParameter("@pCodSuc ", pCodSuc);
            SqlParameter param4 = new SqlParameter("@pCodCliente", pCodCliente);
            // pAnulado is bound as a bool and compared with V.Anulado in all three statements. On
            // the non-voided path it is always false.
            SqlParameter param5 = new SqlParameter("@pAnulado", pAnulado);


            // The mapping uses the upper-case aliases with underscores, such as COD_VALE and
            // FECHA_INICIO, so the caller's type has to expose properties under those names.
            List<ValeLiberadoReporteDto> resultado = contexto.Database.SqlQuery<ValeLiberadoReporteDto>(sqlCmd, param1, param2, param3, param4, param5).ToList();

            return resultado;

        }

        /// <summary>
        /// The product-voucher expiry report. Each voucher can produce one row per attached product
        /// because of the ValesProductos join.
        /// </summary>
        public List<ValeLiberadoReporteDto> ValesProducVencimientoReport<ValeLiberadoReporteDto>(DateTime pfechaV, bool pcanje, string pCodSuc, string pCodCliente, bool pAnulado, string pCodProducto, EVNETECEntities contexto)
        {
            string sqlCmd = string.Empty;

            if (pAnulado == true)
            {
                // This voided query requires Canjeado = 1 and an invoice through the INNER JOIN on
                // IdFactur. Only voided product vouchers that were redeemed and invoiced appear.
                sqlCmd = @"
                    SELECT V.CodVale AS COD_VALE
                              ,V.[NumLiberado] AS NUM_LIBERADO
		                      ,V.CodReferencia AS COD_REFERENCIA
                              ,S.CodProducto as COD_PRODUCTO
                              ,S.Articulo as ARTICULO
                              ,T.Descripcion AS DESCRIPCION
		                      ,V.FechaInicio AS FECHA_INICIO
		                      ,V.FechaExpiracion AS FECHA_EXPIRACION
                              ,ISNULL(V.FacturaRespaldo,0) AS FACTURA_RESPALDO
                              ,V.Canjeado as CANJEADO
                              ,V.CodCliente AS COD_CLIENTE 	   
		                      ,C.Nombres + ' ' + C.Paterno + ' ' + C.Materno AS NOMBRES
		                      ,V.Observacion AS OBSERVACION   
		                      ,case when V.Canjeado =1 then 'CANJEADO' else 'NO CANJEADO' end as CANJE
	                          ,SC.NombreSucursal AS SUC_CANJE
	                          ,'' AS SUCURSAL
                              ,F.Fecha  as FECHA_FACTURA
	                          ,CASE WHEN V.CodValeQr IS NULL	THEN ''	ELSE 'VALE QR'	END AS TipoCanje
		                      FROM [SOLTENIX].[ValesLiberados] V
			                     left join [SOLTENIX].TipoVale T ON V.CodTipoVale = T.CodTipoVale
                                 left join [SOLTENIX].ValesProductos P ON V.CodReferencia= P.CodReferencia and P.CodVale=V.CodVale   
                                 left join [SOLTENIX].StockProducto S ON S.CodProducto = P.CodProducto   
			                     left join SOLTENIX.ClientesCuentasPorCobrar C ON V.CodCliente = C.CodCliente
			                     left join SOLTENIX.Sucursales SC ON V.CodSucursal = SC.CodSucursal
			                     inner join soltenix.Factur F on V.IdFactur = F.IdFactur   
								 left join SOLTENIX.Sucursales SU1 ON V.CodSucursal = SU1.CodSucursal
			                     WHERE V.Valor = 0
			                     and V.Canjeado = 1 
			                     and (SU1.CodSucursal = @pCodSuc or @pCodSuc='')			
			                     and  convert(varchar(8),V.FechaExpiracion,112)=convert(varchar(8), @pfechaV,112)
			                     and (V.CodCliente = @pCodCliente or @pCodCliente='')
                                 and (P.CodProducto=@pCodProducto or @pCodProducto='')
			                     and V.Anulado = @pAnulado 
		                     ORDER BY V.CodVale
                            ";
            }
            else
            {
                // As in the cash-value report, pcanje is read only on the non-voided path.
                if (pcanje)
                {
                    // Redeemed, unvoided product vouchers expiring that day. The INNER JOIN to
                    // Factur drops any voucher without an invoice, and SUCURSAL is the literal ''.
                    sqlCmd = @"
                       SELECT V.CodVale AS COD_VALE
                              ,V.[NumLiberado] AS NUM_LIBERADO
		                      ,V.CodReferencia AS COD_REFERENCIA
                              ,S.CodProducto as COD_PRODUCTO
                              ,S.Articulo as ARTICULO
                              ,T.Descripcion AS DESCRIPCION
		                      ,V.FechaInicio AS FECHA_INICIO
		                      ,V.FechaExpiracion AS FECHA_EXPIRACION
                              ,ISNULL(V.FacturaRespaldo,0) AS FACTURA_RESPALDO
                              ,V.Canjeado as CANJEADO
                              ,V.CodCliente AS COD_CLIENTE 	   
		                      ,C.Nombres + ' ' + C.Paterno + ' ' + C.Materno AS NOMBRES
		                      ,V.Observacion AS OBSERVACION   
		                      ,case when V.Canjeado =1 then 'CANJEADO' else 'NO CANJEADO' end as CANJE
	                          ,SC.NombreSucursal AS SUC_CANJE
	                          ,'' AS SUCURSAL
                              ,F.Fecha as FECHA_FACTURA
	                          ,CASE WHEN V.CodValeQr IS NULL	THEN ''	ELSE 'VALE QR'	END AS TipoCanje
		                      FROM [SOLTENIX].[ValesLiberados] V
			                     left join [SOLTENIX].TipoVale T ON V.CodTipoVale = T.CodTipoVale
                                 left join [SOLTENIX].ValesProductos P ON V.CodReferencia= P.CodReferencia and P.CodVale=V.CodVale   
                                 left join [SOLTENIX].StockProducto S ON S.CodProducto = P.CodProducto   
			                     left join SOLTENIX.ClientesCuentasPorCobrar C ON V.CodCliente = C.CodCliente
			                     left join SOLTENIX.Sucursales SC ON V.CodSucursal = SC.CodSucursal
			                     inner join soltenix.Factur F on V.IdFactur = F.IdFactur  
			                     left join SOLTENIX.Sucursales SU1 ON V.CodSucursal = SU1.CodSucursal
			                     WHERE V.Valor = 0
			                     and V.Canjeado = 1 
			                     and (SU1.CodSucursal = @pCodSuc or @pCodSuc='')			
			                     and  convert(varchar(8),V.FechaExpiracion,112)=convert(varchar(8), @pfechaV,112)
			                     and (V.CodCliente = @pCodCliente or @pCodCliente='')
                                 and (P.CodProducto=@pCodProducto or @pCodProducto='')
			                     and V.Anulado = @pAnulado 
		                     ORDER BY V.CodVale
                                ";
                }
                else
                {
                    // Unredeemed product vouchers may have no invoice, so Factur is LEFT joined
                    // here and FECHA_FACTURA can be NULL.
                    sqlCmd = @"
                          SELECT V.CodVale AS COD_VALE
                              ,V.[NumLiberado] AS NUM_LIBERADO
		                      ,V.CodReferencia AS COD_REFERENCIA
                              ,S.CodProducto as COD_PRODUCTO
                              ,S.Articulo as ARTICULO
                              ,T.Descripcion AS DESCRIPCION
		                      ,V.FechaInicio AS FECHA_INICIO
		                      ,V.FechaExpiracion AS FECHA_EXPIRACION
                              ,ISNULL(V.FacturaRespaldo,0) AS FACTURA_RESPALDO
                              ,V.Canjeado as CANJEADO
                              ,V.CodCliente AS COD_CLIENTE 	   
		                      ,C.Nombres + ' ' + C.Paterno + ' ' + C.Materno AS NOMBRES
		                      ,V.Observacion AS OBSERVACION   
		                      ,case when V.Canjeado =1 then 'CANJEADO' else 'NO CANJEADO' end as CANJE
	                          ,SC.NombreSucursal AS SUC_CANJE
	                          ,SU1.NombreSucursal AS SUCURSAL
                              ,F.Fecha as FECHA_FACTURA
	                          ,CASE WHEN V.CodValeQr IS NULL	THEN ''	ELSE 'VALE QR'	END AS TipoCanje
		                      FROM [SOLTENIX].[ValesLiberadosVigentes] V
			                     left join [SOLTENIX].TipoVale T ON V.CodTipoVale = T.CodTipoVale
                                 left join [SOLTENIX].ValesProductos P ON V.CodReferencia= P.CodReferencia and P.CodVale=V.CodVale   
                                 left join [SOLTENIX].StockProducto S ON S.CodProducto = P.CodProducto   
			                     left join SOLTENIX.ClientesCuentasPorCobrar C ON V.CodCliente = C.CodCliente
			                     left join SOLTENIX.Sucursales SC ON V.CodSucursal = SC.CodSucursal
								 LEFT join soltenix.Factur F on V.IdFactur = F.IdFactur  
			                     left join SOLTENIX.Sucursales SU1 ON V.CodSucursal = SU1.CodSucursal
			                     WHERE V.Valor = 0
			                     and V.Canjeado = 0 
			                     and (SU1.CodSucursal = @pCodSuc or @pCodSuc='')			
			                     and  convert(varchar(8),V.FechaExpiracion,112)=convert(varchar(8), @pfechaV,112)
			                     and (V.CodCliente = @pCodCliente or @pCodCliente='')
                                 and (P.CodProducto=@pCodProducto or @pCodProducto='')
			                     and V.Anulado = @pAnulado 
		                     ORDER BY V.CodVale
                                ";
                }
            }


            // A product voucher with no ValesProductos rows still appears, with NULL COD_PRODUCTO
            // and ARTICULO, as long as the product filter is off.
            SqlParameter param1 = new SqlParameter("@pfechaV", pfechaV);
            SqlParameter param2 = new SqlParameter("@pCodSuc ", pCodSuc);
            SqlParameter param3 = new SqlParameter("@pCodCliente", pCodCliente);
            // With a product code given, only product lines equal to it remain. For example, a
            // voucher holding three products yields one row for the chosen product, and three rows
            // when the filter is off.
            SqlParameter param4 = new SqlParameter("@pCodProducto", pCodProducto);
            SqlParameter param5 = new SqlParameter("@pAnulado", pAnulado);


            // Ordered by CodVale, so the rows of one voucher come together, but the order among
            // its products is not fixed.
            List<ValeLiberadoReporteDto> resultado = contexto.Database.SqlQuery<ValeLiberadoReporteDto>(sqlCmd, param1, param2, param3, param4, param5).ToList();

            return resultado;

        }

        /// <summary>
        /// The product-voucher issue report over an inclusive range of calendar days, with one row
        /// per voucher product line.
        /// </summary>
        public List<ValeLiberadoReporteDto> ValesProducReport<ValeLiberadoReporteDto>(DateTime pfechaIni, DateTime pfechaFin, bool pcanje, string pCodSuc, string pCodCliente, bool pAnulado, string pProducto, EVNETECEntities contexto)
        {
            string sqlCmd = string.Empty;

            if (pAnulado == true)
            {
                // The voided path lists unredeemed product vouchers issued in the range. Its
                // Factur join carries the date range in the ON clause, so a voucher whose invoice
                // falls outside the range keeps its row with FECHA_FACTURA NULL.
                sqlCmd = @"
                        SELECT V.CodVale AS COD_VALE
                              ,V.[NumLiberado] AS NUM_LIBERADO
		                      ,V.CodReferencia AS COD_REFERENCIA
                              ,S.CodProducto as COD_PRODUCTO
                              ,S.Articulo as ARTICULO
                              ,T.Descripcion AS DESCRIPCION
		                      ,V.FechaInicio AS FECHA_INICIO
		                      ,V.FechaExpiracion AS FECHA_EXPIRACION
                              ,ISNULL(V.FacturaRespaldo,0) AS FACTURA_RESPALDO
                              ,V.Canjeado as CANJEADO
                              ,V.CodCliente AS COD_CLIENTE 	   
		                      ,C.Nombres + ' ' + C.Paterno + ' ' + C.Materno AS NOMBRES
		                      ,V.Observacion AS OBSERVACION   
		                      ,case when V.Canjeado =1 then 'CANJEADO' else 'NO CANJEADO' end as CANJE
	                          ,SC.NombreSucursal AS SUC_CANJE
	                          ,SU1.NombreSucursal AS SUCURSAL
                              ,F.Fecha as FECHA_FACTURA
	                          ,CASE WHEN V.CodValeQr IS NULL	THEN ''	ELSE 'VALE QR'	END AS TipoCanje
		                      FROM [SOLTENIX].[ValesLiberados] V
			                     left join [SOLTENIX].TipoVale T ON V.CodTipoVale = T.CodTipoVale
			                     left join [SOLTENIX].ValesProductos P ON V.CodReferencia= P.CodReferencia and P.CodVale=V.CodVale   
                                 left join [SOLTENIX].StockProducto S ON S.CodProducto = P.CodProducto
			                     left join SOLTENIX.ClientesCuentasPorCobrar C ON V.CodCliente = C.CodCliente
			                      left join SOLTENIX.Sucursales SC ON V.CodSucursal = SC.CodSucursal
			                      left join soltenix.Factur F on V.IdFactur = F.IdFactur AND convert (char(8),f.Fecha,112) between convert(char(8),@pfechaIni,112) and convert(char(8),@pfechaFin,112)
			                     left join SOLTENIX.Sucursales SU1 ON SU1.CodSucursal = @pCodSuc
			                     WHERE V.Valor = 0
			                     and V.Canjeado = 0  
			                     and (SU1.CodSucursal = @pCodSuc or @pCodSuc='')			
			                     and   convert(varchar(8),V.FechaInicio,112) >= convert(varchar(8), @pfechaIni,112) and convert(varchar(8),V.FechaInicio,112) <= convert(varchar(8), @pfechaFin,112)			                            
                                 and (V.CodCliente = @pCodCliente or @pCodCliente='')
                                 and (P.CodProducto=@pCodProducto or @pCodProducto='')
			                     and V.Anulado = @pAnulado 
		                     ORDER BY V.CodVale
                                ";
            }
            else
            {
                // pcanje chooses between redeemed vouchers from ValesLiberados with an invoice,
                // and unredeemed ones from the active table.
                if (pcanje)
                {
                    // A redeemed voucher must pass two ranges at once: both its issue day and its
                    // invoice day must fall between pfechaIni and pfechaFin. For example, with the
                    // 1st to the 5th, a voucher issued on the 4th and invoiced on the 7th is left
                    // out.
                    sqlCmd = @"
                            SELECT V.CodVale AS COD_VALE
                              ,V.[NumLiberado] AS NUM_LIBERADO
		                      ,V.CodReferencia AS COD_REFERENCIA
                              ,S.CodProducto as COD_PRODUCTO
                              ,S.Articulo as ARTICULO
                              ,T.Descripcion AS DESCRIPCION
		                      ,V.FechaInicio AS FECHA_INICIO
		                      ,V.FechaExpiracion AS FECHA_EXPIRACION
                              ,ISNULL(V.FacturaRespaldo,0) AS FACTURA_RESPALDO
                              ,V.Canjeado as CANJEADO
                              ,V.CodCliente AS COD_CLIENTE 	   
		                      ,C.Nombres + ' ' + C.Paterno + ' ' + C.Materno AS NOMBRES
		                      ,V.Observacion AS OBSERVACION   
		                      ,case when V.Canjeado =1 then 'CANJEADO' else 'NO CANJEADO' end as CANJE
	                          ,SC.NombreSucursal AS SUC_CANJE
	                          ,'' AS SUCURSAL
                              ,F.Fecha  as FECHA_FACTURA
	                          ,CASE WHEN V.CodValeQr IS NULL	THEN ''	ELSE 'VALE QR'	END AS TipoCanje
	                       FROM [SOLTENIX].[ValesLiberados] V
			                     left join [SOLTENIX].TipoVale T ON V.CodTipoVale = T.CodTipoVale
			                     left join [SOLTENIX].ValesProductos P ON V.CodReferencia= P.CodReferencia and P.CodVale=V.CodVale   
                                 left join [SOLTENIX].StockProducto S ON S.CodProducto = P.CodProducto
			                     left join SOLTENIX.ClientesCuentasPorCobrar C ON V.CodCliente = C.CodCliente
			                     left join SOLTENIX.Sucursales SC ON V.CodSucursal = SC.CodSucursal
                                inner join SOLTENIX.Factur F on F.IdFactur = V.IdFactur AND	 convert (char(8),F.Fecha ,112) between convert(char(8),@pfechaIni,112) and convert(char(8),@pfechaFin,112)		 
			                     WHERE V.Valor = 0
			                     and V.Canjeado = 1
			                     and (V.CodSucursal  = @pCodSuc or @pCodSuc='')			
			                    and  convert(varchar(8),V.FechaInicio,112) >= convert(varchar(8), @pfechaIni,112) 
                                and convert(varchar(8),V.FechaInicio,112) <= convert(varchar(8), @pfechaFin,112)	
                                --AND convert(varchar(8),V.FechaExpiracion,112) >= convert(varchar(8),GETDATE(),112)
                                 and (V.CodCliente = @pCodCliente or @pCodCliente='')
                                 and (P.CodProducto=@pCodProducto or @pCodProducto='')
			                     and V.Anulado = @pAnulado  
		                     ORDER BY V.CodVale
                                ";
                }
                else
                {
                    // FECHA_FACTURA is a literal NULL here, because unredeemed active vouchers are
                    // not joined to invoices.
                    sqlCmd = @"
                           SELECT  V.CodVale AS COD_VALE
                              ,V.[NumLiberado] AS NUM_LIBERADO
		                      ,V.CodReferencia AS COD_REFERENCIA
                              ,S.CodProducto as COD_PRODUCTO
                              ,S.Articulo as ARTICULO
                              ,T.Descripcion AS DESCRIPCION
		                      ,V.FechaInicio AS FECHA_INICIO
		                      ,V.FechaExpiracion AS FECHA_EXPIRACION
                              ,ISNULL(V.FacturaRespaldo,0) AS FACTURA_RESPALDO
                              ,V.Canjeado as CANJEADO
                              ,V.CodCliente AS COD_CLIENTE 	   
		                      ,C.Nombres + ' ' + C.Paterno + ' ' + C.Materno AS NOMBRES
		                      ,V.Observacion AS OBSERVACION   
		                      ,case when V.Canjeado =1 then 'CANJEADO' else 'NO CANJEADO' end as CANJE
	                          ,SC.NombreSucursal AS SUC_CANJE
	                          ,SU1.NombreSucursal AS SUCURSAL
                              ,NULL as FECHA_FACTURA
	                          ,CASE WHEN V.CodValeQr IS NULL	THEN ''	ELSE 'VALE QR'	END AS TipoCanje
		                     FROM [SOLTENIX].[ValesLiberadosVigentes] V
			                     left join [SOLTENIX].TipoVale T ON V.CodTipoVale = T.CodTipoVale
			                     left join [SOLTENIX].ValesProductos P ON V.CodReferencia= P.CodReferencia and P.CodVale=V.CodVale   
                                 left join [SOLTENIX].StockProducto S ON S.CodProducto = P.CodProducto
			                     left join SOLTENIX.ClientesCuentasPorCobrar C ON V.CodCliente = C.CodCliente
			                     left join SOLTENIX.Sucursales SC ON V.CodSucursal = SC.CodSucursal
								 left join SOLTENIX.Sucursales SU1 ON V.CodSucursal = SU1.CodSucursal
			                     WHERE V.Valor = 0
			                     and V.Canjeado = 0
			                     and (V.CodSucursal  = @pCodSuc or @pCodSuc='')			
			                     and  convert(varchar(8),V.FechaInicio,112) >= convert(varchar(8), @pfechaIni,112) 
                                 and convert(varchar(8),V.FechaInicio,112) <= convert(varchar(8), @pfechaFin,112)		
                                 --AND convert(varchar(8),V.FechaExpiracion,112) >= convert(varchar(8),GETDATE(),112)
                                 and (V.CodCliente = @pCodCliente or @pCodCliente='')
                                 and (P.CodProducto=@pCodProducto or @pCodProducto='')
			                     and V.Anulado = @pAnulado  
		                     ORDER BY V.CodVale
                                ";
                }
            }


            SqlParameter param1 = new SqlParameter("@pfechaIni", pfechaIni);
            SqlParameter param2 = new SqlParameter("@pfechaFin", pfechaFin);
            SqlParameter param3 = new SqlParameter("@pCodSuc ", pCodSuc);
            SqlParameter param4 = new SqlParameter("@pCodCliente", pCodCliente);
            SqlParameter param5 = new SqlParameter("@pAnulado", pAnulado);
            // The argument is named pProducto in C# but is bound to @pCodProducto, the name all
            // three statements use.
            SqlParameter param6 = new SqlParameter("@pCodProducto", pProducto);

            // All six parameters go to whichever statement was chosen, and each of the three
            // statements references every one of them.
            List<ValeLiberadoReporteDto> resultado = contexto.Database.SqlQuery<ValeLiberadoReporteDto>(sqlCmd, param1, param2, param3, param4, param5, param6).ToList();

            return resultado;

        }

        /// <summary>
        /// The summary of redeemed vouchers whose invoice falls in the day range, grouped for
        /// display by branch, voucher kind, date and number.
        /// </summary>
        public List<ValeLiberadoReporteResumenDto> ValesReporteResumenExtendido<ValeLiberadoReporteResumenDto>(DateTime pfechaIni, DateTime pfechaFin, EVNETECEntities contexto)
        {

            // Only the date parts of the arguments are sent. The SQL also compares by yyyymmdd, so
            // the times never affect the result either way.
            pfechaIni = pfechaIni.Date;
            pfechaFin = pfechaFin.Date;

            string sqlCmd = string.Empty;

            // The Factur join pairs rows on NumCanje and branch. A redeemed voucher with no
            // matching invoice has a NULL G.Fecha, which fails the range test, so it is dropped
            // despite the LEFT JOIN.
            sqlCmd = @"
                          SELECT CONVERT(VARCHAR(10),G.Fecha,103) AS 'Fecha',
			                'TipoVale' = CASE WHEN A.Valor <> 0 THEN 'VALOR'
				                ELSE 'PRODUCTO' END, 
			                (SELECT MIN(CodVale) FROM SOLTENIX.ValesLiberados
				                WHERE NumLiberado = A.NumLiberado) AS 'Inicial',
				                (SELECT MAX(CodVale)
				                FROM SOLTENIX.ValesLiberados
				                WHERE NumLiberado=A.NumLiberado) AS 'Final',
			                ISNULL(C.NOMBRES,'') AS 'Cliente',
			                D.NombreSucursal AS 'Sucursal',
			                ISNULL(A.FacturaRespaldo,0) AS 'Factura',
			                ISNULL(F.ARTICULO,'EFECTIVO') AS 'Descripcion',
			                A.CodVale AS 'Vale',
			                ISNULL(E.Cantidad,0) AS 'Cantidad',
			                ISNULL(F.Precio * E.Cantidad,A.Valor) AS 'Precio' 
			                ,CASE WHEN A.CodValeQR IS NULL	THEN ''	ELSE 'VALE QR'	END AS 'Texto'
			                FROM SOLTENIX.ValesLiberados A			 
			                LEFT join SOLTENIX.ClientesCuentasPorCobrar C ON A.CodCliente = C.CodCliente
			                LEFT JOIN SOLTENIX.SUCURSALES D ON A.CodSucursal = D.CodSucursal
			                LEFT JOIN SOLTENIX.ValesProductos E ON A.CodReferencia= E.CodReferencia AND A.CodVale = E.CodVale 
			                LEFT JOIN SOLTENIX.StockProducto F ON E.CodProducto = F.CodProducto
			                LEFT JOIN SOLTENIX.Factur G ON A.NumCanje = G.NumCanje    AND A.CodSucursal = G.CodSucursal				 
			                WHERE A.CANJEADO = 1
			                And convert (char(8),G.Fecha ,112) between convert(char(8),@pfechaIni,112) and convert(char(8),@pfechaFin,112)
			                ORDER BY D.NombreSucursal,'TIPOVALE',G.FEcha,A.CodVale
                         ";
            // Precio is price times quantity for a product line and falls back to A.Valor when
            // there is no product. For example, a cash voucher of 50 shows 'EFECTIVO', quantity 0
            // and price 50.
            SqlParameter param1 = new SqlParameter("@pfechaIni", pfechaIni);
            SqlParameter param2 = new SqlParameter("@pfechaFin", pfechaFin);

            // Inicial and Final are the lowest and highest CodVale of the whole batch in
            // ValesLiberados, with no client, reference or redemption filter, so they can extend
            // beyond the vouchers actually listed.
            List<ValeLiberadoReporteResumenDto> resultado = contexto.Database.SqlQuery<ValeLiberadoReporteResumenDto>(sqlCmd, param1, param2).ToList();

            return resultado;

        }

        /// <summary>
        /// The change history of a branch over an inclusive range of days. Each change produces the
        /// product lines of the replaced voucher (TIPO 1) and of its replacement (TIPO 2).
        /// </summary>
        public List<ValeHisModifiDto> ReporteHistModificacionVales<ValeHisModifiDto>(DateTime pfechaIni, DateTime pfechaFin, string pSucursal, EVNETECEntities contexto)
        {

            string sqlCmd = string.Empty;

            // UNION removes duplicate rows within and across both halves, so two identical product
            // lines of one voucher in the same change collapse to one. The INNER JOINs mean that a
            // side whose voucher has no product lines contributes nothing.
            sqlCmd = @" 
                        SELECT A.FechaModificacion as FECHA_MODIFICACION,A.CodValeModificado AS COD_VALE, A.CodReferenciaModificado AS COD_REFERENCIA, 
		                    D.Articulo as ARTICULO, B.Cantidad AS CANTIDAD, A.FechaCanjeVale as FECHA_CANJE_VALE, A.NumCanje as NUM_CANJE, 
		                    RTRIM(P.Nombre) + ' ' + RTRIM(P.Paterno) + ' ' + RTRIM(P.Materno) AS NOMBRE_USUARIO, 1 AS TIPO 		
	                    FROM SOLTENIX.HistorialModificacionesVales A 
	                    INNER JOIN SOLTENIX.ValesProductos B ON A.CodValeModificado = B.CodVale AND A.CodReferenciaModificado = B.CodReferencia
	                    LEFT JOIN SOLTENIX.StockProducto D ON B.CodProducto = D.CodProducto 
	                    LEFT JOIN SOLTENIX.Personal P ON A.CodUsuarioModificacion = P.CodUsuario
	                    WHERE CONVERT(CHAR(8),A.FechaModificacion,112) >= CONVERT(CHAR(8),@pfechaIni,112)
	                    AND CONVERT(CHAR(8),A.FechaModificacion,112) <= CONVERT(CHAR(8),@pfechaFin,112)
	                    AND A.CodSucursal = @pSucursal
	
	                    UNION
	
	                    SELECT A.FechaModificacion FECHA_MODIFICACION,A.CodValeNuevo AS COD_VALE, A.CodReferenciaNuevo AS COD_REFERENCIA, 
		                    E.Articulo as ARTICULO, C.Cantidad AS CANTIDAD, A.FechaCanjeVale as FECHA_CANJE_VALE, A.NumCanje as NUM_CANJE,
		                    RTRIM(P.NOMBRE) + ' ' + RTRIM(P.PATERNO) + ' ' + RTRIM(P.MATERNO) AS NOMBRE_USUARIO, 2 AS TIPO	
	                    FROM SOLTENIX.HistorialModificacionesVales A 
	                    INNER JOIN SOLTENIX.ValesProductos C ON A.CodValeNuevo = C.CodVale AND A.CodReferenciaNuevo = C.CodReferencia
	                    LEFT JOIN SOLTENIX.StockProducto E ON C.CodProducto = E.CodProducto
	                    LEFT JOIN SOLTENIX.PERSONAL P ON A.CodUsuarioModificacion = P.CodUsuario
	                    WHERE CONVERT(CHAR(8),A.FechaModificacion,112) >= CONVERT(CHAR(8),@pfechaIni,112)
	                    AND CONVERT(CHAR(8),A.FechaModificacion,112) <= CONVERT(CHAR(8),@pfechaFin,112)
	                    AND A.CodSucursal = @pSucursal
	                    ORDER BY FECHA_MODIFICACION, TIPO, COD_VALE, COD_REFERENCIA, NUM_CANJE, FECHA_CANJE_VALE

                         ";

            SqlParameter param1 = new SqlParameter("@pfechaIni", pfechaIni);
            SqlParameter param2 = new SqlParameter("@pfechaFin", pfechaFin);
            // pSucursal is compared with '=' in both halves, so it must name a single branch code.
            SqlParameter param3 = new SqlParameter("@pSucursal", pSucursal);

            // Ordered by change time and then TIPO, so for each change the replaced voucher's
            // lines (1) come before the new voucher's lines (2).
            List<ValeHisModifiDto> resultado = contexto.Database.SqlQuery<ValeHisModifiDto>(sqlCmd, param1, param2, param3).ToList();

            return resultado;

        }

        /// <summary>
        /// One release of a client. The start date is compared by day, and a null backing invoice
        /// counts as 0.
        /// </summary>
        private const string FiltroLiberacion = @" CodCliente = @pCodCliente AND CodReferencia = @pCodReferencia AND NumLiberado = @pNumLiberado
                                                   AND CONVERT(CHAR(8), FechaInicio, 112) = CONVERT(CHAR(8), @pFechaInicio, 112)
                                                   AND ISNULL(FacturaRespaldo, 0) = @pFacturaRespaldo ";

        /// <summary>
        /// New parameters on every call, because a SqlParameter cannot belong to two commands.
        /// </summary>
        private static object[] ParametrosLiberacion(string pCodCliente, string pCodReferencia, int pNumLiberado, DateTime pFechaInicio, int pFacturaRespaldo, int pCodVale)
        {
            // These names must match the placeholders in FiltroLiberacion and the @pCodVale tests
            // in AnulaValesLiberados. Renaming only one side breaks the binding. @pCodVale is
            // always included, even where a statement does not filter by voucher.
            return new object[] { new SqlParameter("@pCodCliente", pCodCliente), new SqlParameter("@pCodReferencia", pCodReferencia),
                                  new SqlParameter("@pNumLiberado", pNumLiberado), new SqlParameter("@pFechaInicio", pFechaInicio),
                                  new SqlParameter("@pFacturaRespaldo", pFacturaRespaldo), new SqlParameter("@pCodVale", pCodVale) };
        }

        /// <summary>
        /// Lists clients that hold at least one unvoided, unredeemed voucher in ValesLiberados,
        /// labelled with first name and surname and sorted by that label. The INNER JOIN drops
        /// vouchers whose client code is not in ClientesCuentasPorCobrar.
        /// </summary>
        public List<AyudaBusquedaDto> ObtenerCliente(EVNETECEntities contexto)
        {
            // ISNULL keeps a missing name part from blanking the label, and LTRIM/RTRIM remove the
            // space left when one part is empty. DISTINCT covers code and label together.
            string sqlCmd = @" SELECT DISTINCT V.CodCliente AS Codigo, LTRIM(RTRIM(ISNULL(C.Nombres, '') + ' ' + ISNULL(C.Paterno, ''))) AS Nombre
                               FROM SOLTENIX.ValesLiberados V
                               INNER JOIN SOLTENIX.ClientesCuentasPorCobrar C ON V.CodCliente = C.CodCliente
                               WHERE V.Anulado = 0 AND V.Canjeado = 0
                               ORDER BY Nombre ";

            // Codigo and Nombre map onto AyudaBusquedaDto. The context stays owned by the caller,
            // and nothing here disposes it.
            return contexto.Database.SqlQuery<AyudaBusquedaDto>(sqlCmd).ToList();
        }

        /// <summary>
        /// Lists the releases of one client that still have open vouchers in ValesLiberados, each
        /// identified by reference, batch, start date and backing invoice, newest batch first.
        /// </summary>
        public List<ValesSeriesClienteDto> ObtenerValesSeries(string pCodCliente, EVNETECEntities contexto)
        {
            // DISTINCT collapses the vouchers of a release into one row. Two different start times
            // on the same day still give two rows, because FechaInicio is compared in full here
            // and not by day.
            string sqlCmd = @" SELECT DISTINCT CodReferencia, NumLiberado, FechaInicio, ISNULL(FacturaRespaldo, 0) AS FacturaRespaldo
                               FROM SOLTENIX.ValesLiberados
                               WHERE CodCliente = @pCodCliente AND Anulado = 0 AND Canjeado = 0
                               ORDER BY NumLiberado DESC ";

            // ISNULL makes a missing FacturaRespaldo 0, the same convention FiltroLiberacion uses.
            // Passing this row's values back to the release methods therefore selects the same
            // vouchers.
            return contexto.Database.SqlQuery<ValesSeriesClienteDto>(sqlCmd, new SqlParameter("@pCodCliente", pCodCliente)).ToList();
        }

        /// <summary>
        /// Returns the unvoided vouchers of one release, with their dates, QR code and redemption
        /// state, ordered by voucher number.
        /// </summary>
        public List<DatosValesLiberadosSerieDto> ObtenerdatosValesLiberados(string pCodCliente, string pCodReferencia, DateTime pFechaInicio, int pFacturaRespaldo, int pNumLiberado, EVNETECEntities contexto)
        {
            // Redeemed vouchers are included, since only Anulado = 0 is required, and Canjeado
            // comes back on each row.
            string sqlCmd = @" SELECT CodVale, FechaInicio, FechaExpiracion, CodValeQr, Canjeado, Anulado
                               FROM SOLTENIX.ValesLiberados
                               WHERE " + FiltroLiberacion + @" AND Anulado = 0
                               ORDER BY CodVale ";

            // The shared helper always adds @pCodVale. 0 is passed because this statement does not
            // filter by voucher.
            return contexto.Database.SqlQuery<DatosValesLiberadosSerieDto>(sqlCmd, ParametrosLiberacion(pCodCliente, pCodReferencia, pNumLiberado, pFechaInicio, pFacturaRespaldo, 0)).ToList();
        }

        /// <summary>
        /// Voids one voucher (pCodVale non-zero) or a whole release (pCodVale 0) in ValesLiberados,
        /// then removes the same selection from the active table. Returns the number of rows marked
        /// as voided.
        /// </summary>
        public int AnulaValesLiberados(string pCodCliente, string pCodReferencia, int pNumLiberado, DateTime pFechaInicio, int pFacturaRespaldo, int pCodVale, EVNETECEntities contexto)
        {
            // A whole release (pCodVale 0) is voided only when none of its vouchers is redeemed.
            string sqlAnula = @" UPDATE SOLTENIX.ValesLiberados SET Anulado = 1
                                 WHERE " + FiltroLiberacion + @" AND (CodVale = @pCodVale OR @pCodVale = 0) AND Anulado = 0 AND Canjeado = 0
                                 AND (@pCodVale <> 0 OR NOT EXISTS (SELECT 1 FROM SOLTENIX.ValesLiberados WHERE " + FiltroLiberacion + @" AND Canjeado = 1)) ";

            // For example, a release of 10 open vouchers with none redeemed returns 10 for
            // pCodVale 0. If one of them is redeemed, NOT EXISTS fails and 0 rows change. With
            // pCodVale 7, only voucher 7 is voided, and only if it is neither redeemed nor already
            // voided.
            int anulados = contexto.Database.ExecuteSqlCommand(sqlAnula, ParametrosLiberacion(pCodCliente, pCodReferencia, pNumLiberado, pFechaInicio, pFacturaRespaldo, pCodVale));

            // When nothing was voided, the active table is left untouched, so a refused or
            // repeated request changes nothing.
            if (anulados > 0)
            {
                // The delete uses the same release filter and voucher selector but no Anulado or
                // Canjeado condition, so every active row in that selection is removed.
                string sqlVigentes = @" DELETE FROM SOLTENIX.ValesLiberadosVigentes
                                        WHERE " + FiltroLiberacion + @" AND (CodVale = @pCodVale OR @pCodVale = 0) ";

                contexto.Database.ExecuteSqlCommand(sqlVigentes, ParametrosLiberacion(pCodCliente, pCodReferencia, pNumLiberado, pFechaInicio, pFacturaRespaldo, pCodVale));
            }

            // The count covers only the update. Rows deleted from the active table are not added
            // to it.
            return anulados;
        }

        /// <summary>
        /// Runs the stored procedure spLogAnulacionAuditoriaInsertUpdate with an entity text and an
        /// option number, and returns the first row it yields mapped as a ResultadoDto.
        /// </summary>
        public ResultadoDto spLogAnulacionAuditoriaInsertUpdate(int pOpciones, string pEntidad, EVNETECEntities contexto)
        {
            // EXEC passes the arguments by position, entity first and options second, so this
            // order has to follow the procedure's own parameter order. The SqlParameter names bind
            // only these local placeholders.
            string sqlCmd = "  EXEC  [SOLTENIX].[spLogAnulacionAuditoriaInsertUpdate]  @pEntidad, @pOpciones";

            // First throws InvalidOperationException when the procedure returns no row, unlike the
            // FirstOrDefault lookups elsewhere in this class.
            return contexto.Database.SqlQuery<ResultadoDto>(sqlCmd, new SqlParameter("@pEntidad", pEntidad), new SqlParameter("@pOpciones", pOpciones)).First();
        }

    }
}
