/*
 * Reads discount records through the EVNETECEntities context given to each method and never saves
 * changes to it. Lookups run either as raw SQL, whose columns are matched by name to the
 * properties of a type the caller picks, or as LINQ over the Descuentos and DescuentosSucursales
 * sets. The methods share no state, so they may be called in any order.
 */
using Soltenix.Comun.Utils;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Arboles;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
namespace Soltenix.Gestor.Negocio
{
    public class GestorDescuento : Interfaces.IGestorDescuento
    {
        /// <summary>
        /// DescuentoLista is a type parameter, so the caller chooses the row type, and SqlQuery
        /// fills the properties whose names match the selected columns.
        /// </summary>
        public List<DescuentoLista> ObtenerListaDescuentos<DescuentoLista>(EVNETECEntities contexto)
        {
            // Every row gets the constant parent code '0', and its description is prefixed with
            // the code, so code 03 with description Promo comes back as 03 Promo.
            List<DescuentoLista> listaDescuentos = contexto.Database.SqlQuery<DescuentoLista>(
                                        "SELECT '0' as CodDescuentoPadre, CodDescuento, CodDescuento + ' ' + Descripcion as Descripcion, Porcentaje FROM SOLTENIX.Descuentos").ToList();
            return listaDescuentos;
        }

        public List<DescuentoDto> FiltrarDescuento<DescuentoDto>(string pDescripcion, bool pListado, EVNETECEntities contexto)
        {
            string query = string.Empty;
            // A true pListado searches the description and a false one searches the code. In both
            // cases the text may appear anywhere in the column, so 5 finds both 05 and 15.
            if (pListado)
                query = "SELECT * FROM SOLTENIX.Descuentos WHERE Descripcion LIKE '%' + @pDescripcion + '%'";
            else
                query = "SELECT * FROM SOLTENIX.Descuentos WHERE CodDescuento LIKE '%' + @pDescripcion + '%'";

            // The search text is sent as a SQL parameter and joined to the wildcards on the
            // server.
            var paramDescripcion = new System.Data.SqlClient.SqlParameter("pDescripcion", pDescripcion);

            List<DescuentoDto> lista = contexto.Database.
                                SqlQuery<DescuentoDto>(query, paramDescripcion)
                                .ToList();
            return lista;
        }

        public string ObtieneCodigoDescuento(EVNETECEntities contexto)
        {
            string ultimoCodigo = "01";
            // Max over strings uses text order, so it picks 10 over 09 but 9 over 10. On an empty
            // table it yields null, and the default 01 is kept.
            if (contexto.Descuentos
                        .Max(x => x.CodDescuento) != null) 
            {
                ultimoCodigo = contexto.Descuentos
                                        .Max(x => x.CodDescuento);
            }
            return ultimoCodigo;
        }

        public List<DescuentosSucursalesDto> ObtenerSucursalesConDescuento(string pCodigo, EVNETECEntities contexto)
        {
            // An exact match, so code "1" returns only the branches for code "1".
            string query = "SELECT * FROM SOLTENIX.DescuentosSucursales WHERE CodDescuento = @pCodigo";
            var paramCodigo = new System.Data.SqlClient.SqlParameter("pCodigo", pCodigo);

            List<DescuentosSucursalesDto> lista = contexto.Database.
                                SqlQuery<DescuentosSucursalesDto>(query, paramCodigo)
                                .ToList();
            return lista;
        }

        public DataTable ObtenerDescuentosSucursal(string pCodSucursal, EVNETECEntities contexto) 
        {
            // Only links marked Activo for the given branch are kept, and the join gives one row
            // per matching link, so a discount linked twice to the same branch appears twice.
            var xxx = from d in contexto.Descuentos
                      join s in contexto.DescuentosSucursales
                      on d.CodDescuento equals s.CodDescuento
                      where s.Activo == true && s.CodSucursal == pCodSucursal
                      select new
                      {
                          Tipo = d.Tipo,
                          Descripcion = d.Descripcion,
                          Porcentaje = d.Porcentaje,
                          CodDescuento = d.CodDescuento
                      };

            var data = xxx.ToList();
            // The query runs at ToList, and the anonymous rows are then turned into a DataTable by
            // the ConvertirListaDataTable extension.
            var dataTable = data.ConvertirListaDataTable();
            return dataTable;
        }

        public string obtieneCodigoDescuentoPorValorPorcentaje(int pPorcentaje, EVNETECEntities contexto)
        {
            string codigo;
            // No ordering is applied, so when several discounts share a percentage, the first code
            // the database returns is used. When nothing matches, an empty string is returned.
            List<string> lista = contexto.Descuentos
                                         .Where(d => d.Porcentaje == pPorcentaje)
                                         .Select(d => d.CodDescuento)
                                         .ToList();

            if ( lista.Count > 0)
                codigo = lista.First();
            else
                codigo = "";
           
            return codigo;
        }

        /// <summary>
        /// Obtiene el reporte del descuentos por cajero 
        /// </summary>
        /// <param name="PFechaDesde"></param>
        /// <param name="pFechaHasta"></param>
        /// <param name="contexto"></param>
        /// <returns></returns>
        public List<ReporteDescuentosDto> ReporteDescuentos(DateTime PFechaDesde,
                                                            DateTime pFechaHasta,
                                                            EVNETECEntities contexto)
        {
            // Each row stands for one invoice detail line, so an invoice with three discounted
            // products appears three times. Dates are converted with style 112 to eight-digit
            // year-month-day text, so the time of day is ignored and both bounds are inclusive.
            // Invoices with ESTADO 'A', a zero DESCUENTO or a nonzero VALE are left out.
            var query = string.Format(@"SELECT S.NombreSucursal AS SUCURSAL, 
		                                RTRIM(P.[NOMBRE]) + ' ' + RTRIM(P.[PATERNO]) + ' ' + RTRIM(P.[MATERNO]) AS CAJERO,
		                                F.NOMBRE, F.NIT, F.FechaHoraRegistro FECHA_HORA_REGISTRO, F.FACTURA, F.ANOTADO, D.DESCRIPCION, 
		                                F. COBRADO, @dtmFecha AS FECHA_DESDE, @dtmFechaHasta AS FECHA_HASTA,
		                                FD.CANTIDAD, SP.ARTICULO
                                        FROM [SOLTENIX].[FACTUR] F INNER JOIN SOLTENIX.PERSONAL P
		                                ON F.CodUsuario = P.CodUsuario
		                                INNER JOIN SOLTENIX.SUCURSALES S ON F.CodSucursal = S.CodSucursal
		                                INNER JOIN SOLTENIX.DESCUENTOS D ON F.CodDescuento = D.CodDescuento
		                                INNER JOIN SOLTENIX.FacturDetalle FD ON F.IdFactur = FD.IdFactur AND f.CodSucursal = fd.CodSucursal
		                                INNER JOIN SOLTENIX.StockProducto SP ON FD.CodProducto = SP.CodProducto
                                        WHERE CONVERT(VARCHAR(8),F.[FECHA],112) >= CONVERT(VARCHAR(8),@dtmFecha,112)
		                                AND CONVERT(VARCHAR(8),F.[FECHA],112) <= CONVERT(VARCHAR(8),@dtmFechaHasta,112)
		                                AND F.[ESTADO] != 'A' AND F.DESCUENTO <> 0 AND F.VALE = 0
		                                ORDER BY SUCURSAL, FECHA_HORA_REGISTRO, FACTURA, CAJERO");

            // The same two parameters feed the date filter and the FECHA_DESDE and FECHA_HASTA
            // columns repeated on every row.
            var paramFecha = new System.Data.SqlClient.SqlParameter("dtmFecha", PFechaDesde);
            var paramFechaHasta = new System.Data.SqlClient.SqlParameter("dtmFechaHasta", pFechaHasta);

            List<ReporteDescuentosDto> lista = contexto.Database.
                                SqlQuery<ReporteDescuentosDto>(query, paramFecha, paramFechaHasta)
                                .ToList();
            return lista;

        }


    }
}
