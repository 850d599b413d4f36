/*
 * Reads client records for accounts receivable and for a central client table through an Entity
 * Framework context that the caller supplies, mostly by mapping raw SQL or stored-procedure
 * results onto DTO types. The class has no fields, so each method stands alone and the caller owns
 * the context and its lifetime. Stored-procedure calls that return a ResultadoDto report a Success
 * value, and one of them carries a JSON list that is deserialized here. It also reports the
 * highest client code stored so far.
 */
using Soltenix.Comun.Json;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace Soltenix.Gestor.Negocio
{
    public class GestorClienteCuentasPorCobrar : IGestorClientesCuentasPorCobrar
    {
        /// <summary>
        /// ClientesCuentasPorCobrarLista is this method's own type parameter, so SqlQuery maps the
        /// columns onto whatever type the caller names, matching column names to property names.
        /// </summary>
        public List<ClientesCuentasPorCobrarLista> ObtenerListaClientes<ClientesCuentasPorCobrarLista>(EVNETECEntities contexto)
        {
            // CodClientePadre is the constant string '0' on every row, and Nombres is rebuilt as
            // code plus trimmed name parts: code '0012' with 'ANA ', 'ROJAS', 'PAZ' gives '0012
            // ANA ROJAS PAZ'. Under SQL Server's default setting, a NULL name part makes the whole
            // combined value NULL.
            var query = "SELECT '0' as CodClientePadre, CodCliente, \r\n                " +
                "        CodCliente + ' ' + RTRIM(Nombres) + ' ' + RTRIM(Paterno) + ' ' + RTRIM(Materno) as Nombres , RazonSocial" +
                "\r\n                        FROM SOLTENIX.ClientesCuentasPorCobrar";
            // ToList runs the query at once, so the rows are materialized before the context can
            // be disposed.
            var list = contexto.Database.SqlQuery<ClientesCuentasPorCobrarLista>(query).ToList();
            return list;
        }

        public List<ClientesCentralDto> ObtenerListaClientesCentral(EVNETECEntities contexto)
        {
            // SELECT * maps by column name, so the columns of ClientesCentralDto must match the
            // table's columns.
            var query = "SELECT *"
                        + "\r\n                        FROM SOLTENIX.ClientesCentral";
            var list = contexto.Database.SqlQuery<ClientesCentralDto>(query).ToList();
            return list;
        }

        public List<BusquedaEntidadClienteDto> ObtenerBusquedaEntidadClienteCentral(bool pActivo, EVNETECEntities contexto)
        {
            try
            {
                // The procedure takes option, active flag and search text in that order; option 4
                // is sent with an empty search text.
                var query = $"EXEC [SOLTENIX].[spClientesCentralConsultas] @pOpciones, @pActivo, @pBusqueda";

                SqlParameter parametroOpcion = new SqlParameter("@pOpciones", 4);
                SqlParameter parametroActivo = new SqlParameter("@pActivo", pActivo);
                SqlParameter parametroBusqueda = new SqlParameter("@pBusqueda", "");
                SqlParameter[] sqlParametros = new SqlParameter[] { parametroOpcion, parametroActivo, parametroBusqueda };

                // First throws when the procedure returns no row, and the catch below then wraps
                // that error.
                var listDtos = contexto.Database.SqlQuery<ResultadoDto>(query, sqlParametros).First();

                // Data is deserialized only when Success is 0; any other value returns an empty
                // list instead of an error.
                if (listDtos.Success == 0)
                {
                    var result = SerializarJson.DesSerializar<List<BusquedaEntidadClienteDto>>(listDtos.Data);
                    return result;
                }

                return new List<BusquedaEntidadClienteDto>();
            }
            catch (Exception ex)
            {
                // This wraps the original error as the inner exception and keeps its message, but
                // callers always receive the base Exception type.
                throw new Exception(ex.Message, ex);
            }

        }
        /// <summary>
        /// ClientesCuentasPorCobrarDto here is a type parameter, so the result type is the caller's
        /// choice and columns map to it by name.
        /// </summary>
        public List<ClientesCuentasPorCobrarDto> FiltrarClientesCuentasPorCobrar<ClientesCuentasPorCobrarDto>(string pDescripcion, bool pListado, EVNETECEntities contexto)
        {

            var query = string.Empty;

            // When pListado is true, the text is matched as a substring of any of the three name
            // columns, so 'ROJ' finds Paterno 'ROJAS'. When it is false, the text must equal
            // CodCliente exactly.
            if (pListado)
                query = "SELECT *   \r\n                            FROM SOLTENIX.ClientesCuentasPorCobrar \r\n                            WHERE Nombres LIKE '%' + @pDescripcion + '%' OR Paterno LIKE '%' + @pDescripcion + '%' OR Materno LIKE '%' + @pDescripcion + '%'";
            else
                query = "SELECT * \r\n                            FROM SOLTENIX.ClientesCuentasPorCobrar WHERE CodCliente = @pDescripcion ";

            // A single parameter serves every placeholder in both query texts.
            SqlParameter parameter = new SqlParameter("pDescripcion", pDescripcion);

            var list = contexto.Database.SqlQuery<ClientesCuentasPorCobrarDto>(query, parameter).ToList();
            return list;
        }
        /// <summary>
        /// Returns the current highest CodCliente, or "0000" when the table has no rows; it does
        /// not add one to the code. The maximum uses string ordering, so it matches numeric order
        /// only when codes have equal length: '900' sorts above '1000'.
        /// </summary>
        public string ObtieneCodigoClientesCuentasPorCobrar(EVNETECEntities contexto)
        {
            var codigoTemporal = "0000";
            // On an empty table the maximum of the string column comes back null, which leaves the
            // "0000" default in place.
            var existeCuentaPrimerBancoRegistradoPorCodigo = contexto.ClientesCuentasPorCobrar.Max(x => x.CodCliente);
            if (existeCuentaPrimerBancoRegistradoPorCodigo != null)
            {
                // The same maximum is read again in a second database round trip.
                codigoTemporal = contexto.ClientesCuentasPorCobrar.Max(x => x.CodCliente);
            }
            return codigoTemporal;
        }


        /// <summary>
        /// Options 1, 2 and 3 run the same query: active clients whose code contains the trimmed
        /// search text, so '12' matches both '0012' and '1203'. Any other option returns every
        /// active client and ignores pBuscarDato.
        /// </summary>
        public List<ClienteCxCDatosPorCodigoDto> ObtieneDatodClienteCxCPorCodigo(string pBuscarDato, int pTipoDatoBuscar, EVNETECEntities contexto)
        {
            switch (pTipoDatoBuscar)
            {
                case 1:
                    var queryCliente = (from c in contexto.ClientesCuentasPorCobrar
                                        where c.CodCliente.Contains(pBuscarDato.Trim()) && c.Estado == true

                                        select new
                                        {
                                            c.CodCliente,
                                            c.Nombres,
                                            c.Paterno,
                                            c.Materno,
                                            c.Nit,
                                            c.RazonSocial,
                                            c.Ci,
                                            c.Saldo,
                                            NombreCompleto = c.Nombres.Trim() + " " + c.Paterno.Trim() + " " + c.Materno.Trim(),
                                            c.Email,
                                            c.Direccion,
                                            c.ClienteCorporativo
                                        });


                    // UtilFunciones.TransformarIQueryableADto turns the anonymous projection into
                    // ClienteCxCDatosPorCodigoDto items, and ToList runs the query.
                    List<ClienteCxCDatosPorCodigoDto> listDatoCliente = UtilFunciones.TransformarIQueryableADto<ClienteCxCDatosPorCodigoDto>(queryCliente).ToList();
                    return listDatoCliente;
                case 2:
                    var queryCliente2 = (from c in contexto.ClientesCuentasPorCobrar
                                         where c.CodCliente.Contains(pBuscarDato.Trim()) && c.Estado == true
                                         select new
                                         {
                                             c.CodCliente,
                                             c.Nombres,
                                             c.Paterno,
                                             c.Materno,
                                             c.Nit,
                                             c.RazonSocial,
                                             c.Ci,
                                             c.Saldo,
                                             NombreCompleto = c.Nombres.Trim() + " " + c.Paterno.Trim() + " " + c.Materno.Trim(),
                                             c.Email,
                                             c.Direccion,
                                             c.ClienteCorporativo
                                         });

                    List<ClienteCxCDatosPorCodigoDto> listDatoCliente2 = UtilFunciones.TransformarIQueryableADto<ClienteCxCDatosPorCodigoDto>(queryCliente2).ToList();
                    return listDatoCliente2;
                case 3:
                    var queryCliente3 = (from c in contexto.ClientesCuentasPorCobrar
                                         where c.CodCliente.Contains(pBuscarDato.Trim()) && c.Estado == true
                                         select new
                                         {
                                             c.CodCliente,
                                             c.Nombres,
                                             c.Paterno,
                                             c.Materno,
                                             c.Nit,
                                             c.RazonSocial,
                                             c.Ci,
                                             c.Saldo,
                                             NombreCompleto = c.Nombres.Trim() + " " + c.Paterno.Trim() + " " + c.Materno.Trim(),
                                             c.Email,
                                             c.Direccion,
                                             c.ClienteCorporativo
                                         });

                    List<ClienteCxCDatosPorCodigoDto> listDatoCliente3 = UtilFunciones.TransformarIQueryableADto<ClienteCxCDatosPorCodigoDto>(queryCliente3).ToList();
                    return listDatoCliente3;
                // This branch has no code filter, so its result size grows with the number of
                // active clients.
                default:
                    var queryCliente4 = (from c in contexto.ClientesCuentasPorCobrar
                                         where c.Estado == true
                                         select new
                                         {
                                             c.CodCliente,
                                             c.Nombres,
                                             c.Paterno,
                                             c.Materno,
                                             c.Nit,
                                             c.RazonSocial,
                                             c.Ci,
                                             c.Saldo,
                                             NombreCompleto = c.Nombres.Trim() + " " + c.Paterno.Trim() + " " + c.Materno.Trim(),
                                             c.Email,
                                             c.Direccion,
                                             c.ClienteCorporativo
                                         });

                    List<ClienteCxCDatosPorCodigoDto> listDatoCliente4 = UtilFunciones.TransformarIQueryableADto<ClienteCxCDatosPorCodigoDto>(queryCliente4).ToList();
                    return listDatoCliente4;
            }
        }



        public List<ClienteCxCDatosPorCodigoDto> spClientesCuentasPorCobrarConsultas(string pBuscarDato, int pTipoDatoBuscar, EVNETECEntities contexto)
        {
            // The search text and option go straight to the procedure, which decides what each
            // option value means.
            SqlParameter parametro = new SqlParameter("@pBusqueda", pBuscarDato);
            SqlParameter parametroOpcion = new SqlParameter("@pOpciones", pTipoDatoBuscar);

            // Parameters are bound by name, and the procedure receives them as option first, then
            // search text.
            var sqlQuery = "execute [SOLTENIX].[spClientesCuentasPorCobrarConsultas] @pOpciones, @pBusqueda";

            // The result columns must match the properties of ClienteCxCDatosPorCodigoDto by name.
            var listDatoCliente = contexto.Database.SqlQuery<ClienteCxCDatosPorCodigoDto>(sqlQuery, parametroOpcion, parametro).ToList();
            return listDatoCliente;
        }

        /// <summary>
        /// pEntidad is passed unchanged to the procedure for the chosen insert or update option.
        /// </summary>
        public ResultadoDto spLogValesExternosCanjeadosCxCInsertUpdate(int pOpciones, string pEntidad, EVNETECEntities contexto)
        {
            // This call binds the entity text first and the option second, which is the reverse of
            // the other procedure calls in this class.
            var sqlQuery = "EXEC [SOLTENIX].[spLogValesExternosCanjeadosCxCInsertUpdate] @pEntidad, @pOpciones";
            SqlParameter parametroEntidad = new SqlParameter("@pEntidad", pEntidad);
            SqlParameter parametroOpcion = new SqlParameter("@pOpciones", pOpciones);

            // The first row is returned without checking its Success value, so callers must check
            // it. First throws if the procedure returns no row.
            return contexto.Database.SqlQuery<ResultadoDto>(sqlQuery, parametroEntidad, parametroOpcion).First();
        }
    }
}
