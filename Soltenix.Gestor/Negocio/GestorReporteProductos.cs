/*
 * Produces two product-sales reports, plus a reflection helper that turns a typed list into a
 * DataTable. ObtieneProductosVendidosTodasSuc runs the spReporteProductosVendidos stored procedure
 * and maps its rows into ReporteProductosVendidosDto objects. It then hands that list to
 * LINQResultToDataTable. ObtieneProductosVendidosGrupo instead sends an inline query and returns
 * the typed list directly. Both methods pass the dates to the database as strings, exactly as the
 * caller supplies them.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;

namespace Soltenix.Gestor.Negocio
{
    public class GestorReporteProductos : IGestorReporteProductos
    {

        public DataTable ObtieneProductosVendidosTodasSuc(string pCodProductoPadre, string pFechaDesde, string pFechaHasta, EVNETECEntities contexto)
        {
            // SqlParameter objects bind by name, so the argument order passed to SqlQuery below
            // need not match the order in the EXEC text.
            var strSql = string.Format($@"EXEC [SOLTENIX].[spReporteProductosVendidos] @chrFECHAINI, @chrFECHAFIN, @chrCodProductoPadre");

            SqlParameter paramProdutoPadre = new SqlParameter("@chrCodProductoPadre", pCodProductoPadre);
            SqlParameter paramDesde = new SqlParameter("@chrFECHAINI", pFechaDesde);
            SqlParameter paramHasta = new SqlParameter("@chrFECHAFIN", pFechaHasta);
            List<DataRow> rowlst = new List<DataRow>();
            List<ReporteProductosVendidosDto> lstReporte = contexto.Database.SqlQuery<ReporteProductosVendidosDto>(strSql, paramProdutoPadre, paramDesde, paramHasta).ToList();
            DataTable Dt = new DataTable("dtDatos");
            // The table returned is the one LINQResultToDataTable builds, with one column per
            // public property of the DTO.
            Dt = LINQResultToDataTable(lstReporte);

            return Dt;
        }

        public List<ProductosVendidosGrupoDto> ObtieneProductosVendidosGrupo(string pCodProductoPadre, string pCodSucursal,string pFechaDesde, string pFechaHasta, EVNETECEntities contexto)
        {
            // The CTE sums quantities across the selected branches, giving one row per product.
            // BETWEEN includes both end dates.
            var strSql = string.Format($@"WITH VentaArticulos AS
	                                    (
	                                    SELECT C.CodProductoPadre, C.ARTICULO AS PRODUCTO, SUM(ISNULL(B.CANTIDAD,0)) AS CANTIDAD --D.NombreSucursal
	                                    FROM SOLTENIX.FacturDetalle B 
	                                    INNER JOIN (select Fecha, IdFactur, CodSucursal 
			                                     from SOLTENIX.Factur 
			                                     where CAST(FECHA AS Date) BETWEEN   @chrFECHAINI AND @chrFECHAFIN
						                                     AND ESTADO <> 'A'
						                                     AND (CodSucursal = @chrCodSucursal or @chrCodSucursal = '') ) A
	                                    ON B.IdFactur = A.IdFactur AND B.CodSucursal = A.CodSucursal
	                                    INNER JOIN (SELECT CodProducto,ARTICULO, CodProductoPadre 
				                                    FROM SOLTENIX.StockProducto) C ON B.CodProducto = C.CodProducto
	                                    INNER JOIN SOLTENIX.SUCURSALES D ON A.CodSucursal = D.CodSucursal                 
	                                    --AND C.ACTIVO = 1
	                                    GROUP BY C.CodProductoPadre, C.ARTICULO
	                                    )

	                                    SELECT P.ARTICULO DESCRIPCION, A.PRODUCTO, A.CANTIDAD
	                                    FROM VentaArticulos A
	                                    INNER JOIN
	                                    SOLTENIX.StockProducto P
	                                    ON A.CodProductoPadre = P.CodProducto
	                                    AND (A.CodProductoPadre = @chrCodProductoPadre OR @chrCodProductoPadre = '')
	                                    ORDER BY 1,2;");

            // An empty string in @chrCodSucursal or @chrCodProductoPadre disables that filter,
            // because the query also accepts rows when the parameter equals ''. Invoices with
            // ESTADO 'A' are left out. The inner joins drop rows whose branch, product or parent
            // product has no SUCURSALES or StockProducto row.
            SqlParameter paramProdutoPadre = new SqlParameter("@chrCodProductoPadre", pCodProductoPadre);
            SqlParameter paramSucursal = new SqlParameter("@chrCodSucursal", pCodSucursal);
            SqlParameter paramDesde = new SqlParameter("@chrFECHAINI", pFechaDesde);
            SqlParameter paramHasta = new SqlParameter("@chrFECHAFIN", pFechaHasta);
            // Each row gives the parent product's ARTICULO as DESCRIPCION, with the child PRODUCTO
            // and its summed CANTIDAD, sorted by DESCRIPCION and then PRODUCTO.
            List<ProductosVendidosGrupoDto> lstReporte = contexto.Database.SqlQuery<ProductosVendidosGrupoDto>(strSql, paramProdutoPadre, paramSucursal, paramDesde, paramHasta).ToList();

            return lstReporte;
        }

        /// <summary>
        /// Copies any sequence into a DataTable by reflection: the first element's runtime type
        /// fixes the columns, one per public property, and each element becomes a row. A null
        /// sequence returns an empty table. An empty sequence returns a table with no columns,
        /// because columns are only added when the first element is seen. Every element is read
        /// with the first element's PropertyInfo array, so all elements must share that type.
        /// </summary>
        public DataTable LINQResultToDataTable<T>(IEnumerable<T> Linqlist)
        {
            DataTable dt = new DataTable();
            PropertyInfo[] columns = null;

            if (Linqlist == null) return dt;

            foreach (T Record in Linqlist)
            {
                if (columns == null)
                {
                    columns = ((Type)Record.GetType()).GetProperties();
                    foreach (PropertyInfo GetProperty in columns)
                    {
                        Type IcolType = GetProperty.PropertyType;

                        // DataColumn cannot hold Nullable<T>, so a property such as int? becomes
                        // an int column. Its null values are stored as DBNull below.
                        if ((IcolType.IsGenericType) && (IcolType.GetGenericTypeDefinition()
                        == typeof(Nullable<>)))
                        {
                            IcolType = IcolType.GetGenericArguments()[0];
                        }

                        dt.Columns.Add(new DataColumn(GetProperty.Name, IcolType));
                    }
                }

                DataRow dr = dt.NewRow();

                foreach (PropertyInfo pinfo in columns)
                {
                    // Null property values are stored as DBNull.Value, the DataTable marker for a
                    // missing value.
                    dr[pinfo.Name] = pinfo.GetValue(Record, null) == null ? DBNull.Value : pinfo.GetValue
                    (Record, null);
                }

                dt.Rows.Add(dr);
            }

            return dt;
        }
    }
}
