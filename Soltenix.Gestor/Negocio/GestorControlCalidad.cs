using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Gestor.Interfaces;
using System.Transactions;
using Soltenix.Comun.Utils;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Negocio
{
    /// <summary>
    /// Both public reports run through one shared query, and each passes an empty string for the
    /// filter it does not use.
    /// </summary>
    public class GestorControlCalidad : IGestorControlCalidad
    {
        /// <summary>
        /// Covers one user across a date range in every branch, because the branch code is passed
        /// empty.
        /// </summary>
        public DataTable ReporteControlDeCalidad(string pCodUsuario, DateTime pFechaInicio, DateTime pFechaFin, EVNETECEntities contexto)
        {
            return ConsultaControlCalidad(pCodUsuario, pFechaInicio, pFechaFin, string.Empty, contexto);
        }

        /// <summary>
        /// Same rows as ReporteControlDeCalidad, for every user of one branch on one day.
        /// </summary>
        public DataTable ControlCalidadList(DateTime pFecha, string pCodSucursal, EVNETECEntities contexto)
        {
            return ConsultaControlCalidad(string.Empty, pFecha, pFecha, pCodSucursal, contexto);
        }

        /// <summary>
        /// An empty pCodUsuario or pCodSucursal does not filter by that column.
        /// </summary>
        private DataTable ConsultaControlCalidad(string pCodUsuario, DateTime pFechaInicio, DateTime pFechaFin, string pCodSucursal, EVNETECEntities contexto)
        {
            // Dates are compared as yyyymmdd text (style 112), so the time of day is ignored and
            // both ends are inclusive: a record at 23:59 on the end day still matches. Fecha comes
            // out as dd/mm/yyyy (style 103) and Hora as hh:mi:ss (style 108). The inner joins give
            // one row per detail line. They drop any control record that lacks a matching detail,
            // branch, product or personnel row.
            string query = @"SELECT E.NOMBRE+' '+E.PATERNO+' '+E.MATERNO as Nombre,
			                            CONVERT(VARCHAR(20),A.FechaHora,103) AS 'Fecha',
			                            CONVERT(VARCHAR(20),A.FechaHora,108) AS 'Hora',
			                            cast(CD.Cantidad as varchar(12)) as Cantidad, C.Articulo,
			                            B.NombreSucursal As Sucursal, A.Observaciones
                            FROM SOLTENIX.ControlCalidad A 
			                            INNER JOIN SOLTENIX.ControlCalidadDetalle CD ON A.CodSucursal = CD.CodSucursal AND A.IdControlCalidad = CD.IdControlCalidad 
			                            INNER JOIN SOLTENIX.Sucursales B ON A.CodSucursal = B.CodSucursal
			                            INNER JOIN SOLTENIX.StockProducto C ON CD.CodProducto = C.CodProducto
			                            INNER JOIN SOLTENIX.Personal E ON A.CodUsuario = E.CodUsuario
                            WHERE (A.CodUsuario = @COD_USUARIO OR @COD_USUARIO = '') AND 
			                            (A.CodSucursal = @COD_SUCURSAL OR @COD_SUCURSAL = '') AND
			                            CONVERT(VARCHAR(8),A.FechaHora,112)>=CONVERT(VARCHAR(8),@FECHA_INICIO,112) AND
			                            CONVERT(VARCHAR(8),A.FechaHora,112)<=CONVERT(VARCHAR(8),@FECHA_FINAL,112)
                            ORDER BY E.Nombre + ' ' + E.Paterno + ' ' + E.Materno";

            // The "= ''" tests in the query only turn a filter off when the value is an empty
            // string. Under SQL comparison rules, a null value would not disable the filter.
            SqlParameter codUsuario = new SqlParameter("COD_USUARIO", pCodUsuario);
            SqlParameter fechaInicio = new SqlParameter("FECHA_INICIO", pFechaInicio);
            SqlParameter fechaFin = new SqlParameter("FECHA_FINAL", pFechaFin);
            SqlParameter codSucursal = new SqlParameter("COD_SUCURSAL", pCodSucursal);
            object[] parametros = { codUsuario, fechaInicio, fechaFin, codSucursal };

            // SqlQuery maps the result columns to DTO properties by name, so the aliases in the
            // query must match those property names. ToList runs the query at once.
            var lista = contexto.Database.SqlQuery<ReporteControlDeCalidadDto>(query, parametros).ToList();
            // Callers get a DataTable rather than typed DTOs.
            var tabla = UtilFunciones.ConvertirListaDataTable(lista);
            return tabla;
        }
    }
}
