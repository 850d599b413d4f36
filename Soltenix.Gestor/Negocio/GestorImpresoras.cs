/*
 * Reads printer and invoice-text configuration through the Entity Framework context passed into
 * every method, using either raw SQL mapped onto DTOs or LINQ over entity sets. The class holds no
 * state, and each call runs its own query independently. The two invoice-text methods catch
 * exceptions and return null, while the printer methods let database errors reach the caller.
 * Results come back as lists, a DataTable or a single code.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Impresoras;
using Soltenix.Comun.Utils;
using System.Data;

namespace Soltenix.Gestor.Negocio
{
    public class GestorImpresoras : IGestorImpresoras
    {
        public List<FechaPieFacturaDto> FechasPieDeFactura(EVNETECEntities contexto)
        {
            // Both columns are cast to varchar so the DTO receives them as text, and grouping
            // gives one row per distinct pair of text id and start date.
            var sql = @"SELECT cast(IdTexto as varchar) IdTexto, cast(FechaInicio as varchar) as FechaInicio
				FROM SOLTENIX.TextoFactura 
				GROUP BY IdTexto,FechaInicio";
            try
            {
                var texto = contexto.Database.SqlQuery<FechaPieFacturaDto>(sql).ToList();
                return texto;
            }
            catch (Exception e)
            {
                var error = e.Message;
                // The default of a list type is null, so a failed query returns null rather than
                // an empty list.
                return default(List<FechaPieFacturaDto>);
            }
        }

        public List<ConfigImpresionFacturaDto> ListaTextoPieFactura(bool pActivo, int pIdTexto, EVNETECEntities contexto)
        {
            string sql;
            // When pActivo is false, rows for the given IdTexto are returned; when it is true,
            // pIdTexto plays no part and the rows belong to any text whose FechaFin is null.
            if (!pActivo)
            {
                sql = @"SELECT * 
	                        FROM SOLTENIX.ConfigImpresionFactura
	                        WHERE  IdTexto = @intIdTexto";
            }
            else
            {
                sql = @"SELECT * 
	                    FROM SOLTENIX.ConfigImpresionFactura
	                    WHERE  IdTexto IN (SELECT Idtexto FROM SOLTENIX.TextoFactura WHERE FechaFin IS NULL)";
            }
       

            try
            {
                // The parameter is passed in both branches, although the active-text query has no
                // @intIdTexto placeholder.
                SqlParameter lIdTexto = new SqlParameter("intIdTexto", pIdTexto);
                var texto = contexto.Database.SqlQuery<ConfigImpresionFacturaDto>(sql, lIdTexto).ToList();
                return texto;
            }
            catch (Exception e)
            {
                var error = e.Message;
                return default(List<ConfigImpresionFacturaDto>);
            }
        }

        public List<ImpresoraSegunPuntoDeVentaDto> ObtieneImpresorasSegunPuntodeVenta(string pPuntoDeVenta, EVNETECEntities contexto)
        {
            // The filter on the point of sale sits in the ON clause, so the LEFT JOIN keeps every
            // printer; printers not set up for that point come back with ImpresoraFisica as an
            // empty string.
            string sql = string.Format(@"SELECT ISNULL(A.CodImpresora, 0) as CodImpresora, A.Alias, ISNULL(B.ImpresoraFisica,'') as ImpresoraFisica
	                                        FROM SOLTENIX.Impresoras A LEFT JOIN SOLTENIX.PuntoDeVentaImpresora B
	                                        ON A.CodImpresora = B.CodImpresora AND B.PuntoDeVenta = @vchPuntoDeVenta
	                                        ORDER BY A.CodImpresora");

            SqlParameter lParPuntoDeVenta = new SqlParameter("vchPuntoDeVenta", pPuntoDeVenta);

            
            var productoImpresoraVenta = contexto.Database.SqlQuery<ImpresoraSegunPuntoDeVentaDto>(sql, lParPuntoDeVenta).ToList();

            return productoImpresoraVenta;
        }

      

        public List<ImpresorasDto> ObtieneImpresorasCreadas(EVNETECEntities contexto)
        {
            string sql = string.Format(@"SELECT CodImpresora, Alias, Activo
	                                        FROM SOLTENIX.Impresoras
	                                        ORDER BY CodImpresora");

            var productoImpresoraVenta = contexto.Database.SqlQuery<ImpresorasDto>(sql).ToList();

            return productoImpresoraVenta;
        }



        /// <summary>
        /// The type parameter lets the caller choose the row type, which needs properties for
        /// CodImpresoraPadre, CodImpresora and Alias. Every printer gets parent "0", which places
        /// all of them at one level under the same root; for example, code 3 with alias "Caja"
        /// becomes "3 Caja".
        /// </summary>
        public List<AliasImpresoraLista> ObtenerListaImpresorasArbol<AliasImpresoraLista>(EVNETECEntities contexto)
        {
            List<AliasImpresoraLista> aliasImpresora;
            string sql = @"SELECT '0' as CodImpresoraPadre, cast(CodImpresora as varchar(2)) as CodImpresora, 
	                            cast(CodImpresora as varchar(2)) + ' ' + Alias as Alias 
                            FROM SOLTENIX.Impresoras";

            aliasImpresora = contexto.Database.SqlQuery<AliasImpresoraLista>(sql).ToList();

            return aliasImpresora;
        }

        /// <summary>
        /// With pListado true, Alias is matched by substring, so "Caj" finds "Caja 1". With it
        /// false, the text is compared against CodImpresora and must convert to that column's
        /// numeric type.
        /// </summary>
        public List<ImpresorasDto> FiltrarImpresoras<ImpresorasDto>(string pDescripcion, bool pListado, EVNETECEntities contexto)
        {
            String sql = string.Empty;
            if (pListado)
                sql =  @"SELECT * FROM SOLTENIX.Impresoras WHERE Alias LIKE '%' + @pDescripcion + '%'";
            else
                sql =  @"SELECT * FROM SOLTENIX.Impresoras WHERE CodImpresora = @pDescripcion ";

            SqlParameter pDescripcion1 = new SqlParameter("pDescripcion", pDescripcion);

            var resultadoSeccion = contexto.Database.SqlQuery<ImpresorasDto>(sql, pDescripcion1).ToList();
            return resultadoSeccion;
        }

        public int ObtieneCodigoImpresoras(EVNETECEntities contexto)
        {
            // Casting to int? makes Max yield null on no rows instead of throwing, and the ??
            // operator then turns that null into 0.
            int max = 0;
            // An empty table gives 0. Callers get
            // the highest existing code, not the next free one.
            max = contexto.Impresoras.Max(x => (int?)x.CodImpresora) ?? 0;
            return max;
        }


        public DataTable ObtenerPorductosImpresoraValidos(int pCodImpresora, string pCodTexto, EVNETECEntities contexto)
        {
            // Both the printer code and the text code are filtered in the database, and the
            // matching entities are then copied into a DataTable for the caller.
            List<ProductosImpresora> LProdImpresora = contexto.ProductosImpresora.Where(i => i.CodImpresora == pCodImpresora && i.CodTexto == pCodTexto).ToList();

            DataTable dt = UtilFunciones.ConvertirListaDataTable(LProdImpresora);

            return dt;
        }
    }
}
