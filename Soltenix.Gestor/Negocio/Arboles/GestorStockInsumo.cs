/*
 * Queries supplies in two parallel catalogues, the local SOLTENIX.StockInsumo and
 * SOLTENIX.StockInsumoCentral. It covers searches, tree lists, new hierarchical codes, per-branch
 * balances, and supplies used in recipes. Codes form a tree: a group, then subgroup 1 and subgroup
 * 2, whose codes extend their parent's code. The level widths arrive as pNivel1 to pNivel3, and
 * each row's parent is kept in CodInsumoPadre. Most central methods mirror a local one over the
 * central tables, except code generation: the central one asks a stored procedure, while the local
 * one computes the code in LINQ. The recipe and balance reports share private helpers that take
 * the table suffix, and both sets read the same balance table, StockInsumoSaldoActual.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces.Arboles;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Arboles;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Soltenix.Gestor.Negocio.Arboles
{
    public class GestorStockInsumo : IGestorStockInsumo
    {

        public List<T> FiltrarDatosStockInsumoCentral<T>(string pDescripcion, bool pBusqueda, EVNETECEntities contexto)
        {
            string SQLComando = string.Empty;

            // Search mode fetches both unit names through INNER JOINs, so supplies missing either
            // unit are left out. Code mode returns the bare row for an exact CodInsumo, without
            // the Unidad columns.
            if (pBusqueda)
                SQLComando = @"SELECT S.*, U.DescripcionUnidad as Unidad, U2.DescripcionUnidad as Unidad2 FROM SOLTENIX.StockInsumoCentral S 
                            INNER JOIN SOLTENIX.Unidades U ON S.CodUnidad = U.CodUnidad
                            INNER JOIN SOLTENIX.Unidades U2 ON S.CodUnidad2 = U2.CodUnidad
                            WHERE Articulo LIKE '%' + @pDescripcion + '%'";
            else
                SQLComando = "SELECT * FROM SOLTENIX.StockInsumoCentral WHERE CodInsumo = @pDescripcion";

            SqlParameter pDesc = new SqlParameter("pDescripcion", pDescripcion);
            List<T> Item = contexto.Database.SqlQuery<T>(SQLComando, pDesc).ToList();
            return Item;
        }

        public List<T> ObtenerListaStockInsumoCentral<T>(EVNETECEntities contexto)
        {
            // Unlike the other tree lists, these rows carry their real CodInsumoPadre, so the tree
            // nests groups and subgroups. The label is the code plus the name.
            List<T> Item = contexto.Database.SqlQuery<T>("SELECT CodInsumoPadre, CodInsumo, CodInsumo + ' ' + Articulo as Articulo FROM SOLTENIX.StockInsumoCentral").ToList();
            return Item;
        }

        public string ObtieneCodigoStockInsumoCentral(string pCodigo, int pNivel1, int pNivel2, int pNivel3, EVNETECEntities contexto)
        {
            string CodGrupo = "0";

            // The key packs the parent code and the three widths, each after its index; e.g. "03"
            // with 2, 2 and 3 gives "003|12|22|33".
            string pCodBusqueda = string.Format("{0}{1}|{2}{3}|{4}{5}|{6}{7}", 0, pCodigo, 1, pNivel1, 2, pNivel2, 3, pNivel3);
            try
            {
                string consulta = "EXEC [SOLTENIX].[spStockInsumoConsultas] " +
                                                "@pOpciones, " +
                                                "@pActivo, " +
                                                "@pBusqueda";

                // The procedure is called with option 2, @pActivo false and the packed key, and
                // its reply is read as a ResultadoDto.
                SqlParameter pPOpciones = new SqlParameter("@pOpciones", 2);
                SqlParameter pPActivo = new SqlParameter("@pActivo", false);
                SqlParameter pPBusqueda = new SqlParameter("@pBusqueda", pCodBusqueda);

                // First throws when the procedure returns no row. A Success other than 0 leaves
                // the default "0".
                ResultadoDto result = contexto.Database.SqlQuery<ResultadoDto>(consulta, pPOpciones, pPActivo, pPBusqueda).First();
                if (result.Success == 0)
                    CodGrupo = result.Data;

                return CodGrupo;
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception with the same message, and the
                // original is kept as InnerException.
                throw new Exception(ex.Message, ex);
            }
        }

        public List<StockInsumoSaldoActualDto> ObtieneStockInsumosSaldoActualCentral(string pCodInsumo, string pCodSucursal, EVNETECEntities contexto)
        {
            string SQLComando = string.Empty;

            // With a supply code, returns that supply's balance rows with the branch name, where
            // an empty branch code matches every branch. Without a code, returns one placeholder
            // row per branch with zero quantities and a six-space CodInsumo.
            if (!string.IsNullOrEmpty(pCodInsumo))
                SQLComando = @"SELECT a.*, b.NombreSucursal FROM SOLTENIX.StockInsumoSaldoActual a
                        INNER JOIN SOLTENIX.Sucursales b on a.CodSucursal = b.CodSucursal 
                        WHERE CodInsumo = @vchCodInsumo AND (a.CodSucursal = @chrCodSucursal OR @chrCodSucursal = '')";
            else
                SQLComando = @"SELECT CodSucursal, cast('0' as decimal) as Cantidad, '      ' as CodInsumo, 
                                cast('0' as decimal) as StockMinimo, cast('0' as decimal) as StockMaximo, NombreSucursal 
                            FROM SOLTENIX.Sucursales ";

            SqlParameter pCodInsumo2 = new SqlParameter("vchCodInsumo", pCodInsumo);
            SqlParameter pCodSucursal2 = new SqlParameter("chrCodSucursal", pCodSucursal);

            List<StockInsumoSaldoActualDto> Item;

            // The two parameters are passed only to the query that references them.
            if (!string.IsNullOrEmpty(pCodInsumo))
                Item = contexto.Database.SqlQuery<StockInsumoSaldoActualDto>(SQLComando, pCodInsumo2, pCodSucursal2).ToList();
            else
                Item = contexto.Database.SqlQuery<StockInsumoSaldoActualDto>(SQLComando).ToList();

            return Item;
        }

        public List<StockInsumoDto> FiltrarDatosStockInsumo<StockInsumoDto>(string pDescripcion, bool pBusqueda, EVNETECEntities contexto)
        {
            string SQLComando = string.Empty;

            if (pBusqueda)
                SQLComando = @"SELECT S.*, U.DescripcionUnidad as Unidad, U2.DescripcionUnidad as Unidad2 FROM SOLTENIX.StockInsumo S 
                            INNER JOIN SOLTENIX.Unidades U ON S.CodUnidad = U.CodUnidad
                            INNER JOIN SOLTENIX.Unidades U2 ON S.CodUnidad2 = U2.CodUnidad
                            WHERE Articulo LIKE '%' + @pDescripcion + '%'";
            else
                SQLComando = "SELECT * FROM SOLTENIX.StockInsumo WHERE CodInsumo = @pDescripcion";

            SqlParameter pDesc = new SqlParameter("pDescripcion", pDescripcion);
            List<StockInsumoDto> Item = contexto.Database.SqlQuery<StockInsumoDto>(SQLComando, pDesc).ToList();
            return Item;
        }

        public List<StockInsumoLista> ObtenerListaStockInsumo<StockInsumoLista>(EVNETECEntities contexto)
        {
            List<StockInsumoLista> Item = contexto.Database.SqlQuery<StockInsumoLista>("SELECT CodInsumoPadre, CodInsumo, CodInsumo + ' ' + Articulo as Articulo FROM SOLTENIX.StockInsumo").ToList();
            return Item;
        }

        public string ObtieneCodigoStockInsumo(string pCodigo, int pNivel1, int pNivel2, int pNivel3, EVNETECEntities contexto)
        {
            string CodGrupo = "0";

            // pCodigo must be numeric text, or int.Parse throws. A parent of zero means a
            // top-level group: the result is the highest existing code under it, not incremented,
            // and it is null when there is none.
            if (int.Parse(pCodigo) == 0)
            {
                CodGrupo = contexto.StockInsumo.Where(s => s.CodInsumoPadre == pCodigo).Max(s => s.CodInsumo);
            }

            // A parent exactly pNivel1 long gets a subgroup-1 code, taken from its highest child
            // of length pNivel1 + pNivel2. With no child, the parent plus "01" is used, e.g. "03"
            // gives "0301".
            if (pCodigo.Trim().Length == pNivel1)                               //Insertar SubGrupo1
            {
                if (int.Parse(pCodigo) > 0)
                {
                    CodGrupo = contexto.StockInsumo.Where(s => s.CodInsumo.Trim().Length == (pNivel1 + pNivel2)
                                    && s.CodInsumoPadre == pCodigo).Max(s => s.CodInsumo);
                    if (CodGrupo == null)
                        CodGrupo = pCodigo + "01";
                    else
                    {
                        // Increments the full numeric code and left-pads it back to the
                        // subgroup-1 width, e.g. "0301" becomes "0302".
                        CodGrupo = (int.Parse(CodGrupo) + 1).ToString().PadLeft(pNivel1 + pNivel2, '0');
                    }
                }
            }

            // A parent pNivel1 + pNivel2 long gets a subgroup-2 code the same way. With no child
            // it starts at the parent plus "001", e.g. "0302" gives "0302001".
            if (pCodigo.Trim().Length == (pNivel1 + pNivel2))                   //Insertar SubGrupo2
            {
                CodGrupo = contexto.StockInsumo.Where(s => s.CodInsumo.Trim().Length == (pNivel1 + pNivel2 + pNivel3)
                                && s.CodInsumoPadre == pCodigo).Max(s => s.CodInsumo);
                if (CodGrupo == null)
                    CodGrupo = pCodigo + "001";
                else
                {
                    // Increments the full numeric code and left-pads it back to the subgroup-2
                    // width.
                    CodGrupo = (int.Parse(CodGrupo) + 1).ToString().PadLeft(pNivel1 + pNivel2 + pNivel3, '0');
                }
            }
            // A parent of any other length, such as a full subgroup-2 code, returns "0" unless the
            // zero case above applied.
            return CodGrupo;
        }

        /// <summary>
        /// Runs the same queries as ObtieneStockInsumosSaldoActualCentral, but here
        /// StockInsumoSaldoActualDto is a type parameter, so rows map to the caller's type
        /// argument.
        /// </summary>
        public List<StockInsumoSaldoActualDto> ObtieneStockInsumosSaldoActual<StockInsumoSaldoActualDto>(string pCodInsumo, string pCodSucursal, EVNETECEntities contexto)
        {
            string SQLComando = string.Empty;

            if (!string.IsNullOrEmpty(pCodInsumo))
                SQLComando = @"SELECT a.*, b.NombreSucursal FROM SOLTENIX.StockInsumoSaldoActual a
                        INNER JOIN SOLTENIX.Sucursales b on a.CodSucursal = b.CodSucursal 
                        WHERE CodInsumo = @vchCodInsumo AND (a.CodSucursal = @chrCodSucursal OR @chrCodSucursal = '')";
            else
                SQLComando = @"SELECT CodSucursal, cast('0' as decimal) as Cantidad, '      ' as CodInsumo, 
                                cast('0' as decimal) as StockMinimo, cast('0' as decimal) as StockMaximo, NombreSucursal 
                            FROM SOLTENIX.Sucursales ";

            SqlParameter pCodInsumo2 = new SqlParameter("vchCodInsumo", pCodInsumo);
            SqlParameter pCodSucursal2 = new SqlParameter("chrCodSucursal", pCodSucursal);

            List<StockInsumoSaldoActualDto> Item;

            if (!string.IsNullOrEmpty(pCodInsumo))
                Item = contexto.Database.SqlQuery<StockInsumoSaldoActualDto>(SQLComando, pCodInsumo2, pCodSucursal2).ToList();
            else
                Item = contexto.Database.SqlQuery<StockInsumoSaldoActualDto>(SQLComando).ToList();

            return Item;
        }

        /// <summary>
        /// Reads local supplies and local recipes; the branch filter lives in the helper.
        /// </summary>
        public List<StockInsumoDto> ObtenerStockInsumosEnReceta(string pCodSucursal, EVNETECEntities contexto)
        {
            return ObtenerStockInsumosEnReceta(string.Empty, pCodSucursal, contexto);
        }

        /// <summary>
        /// Reads the central catalogue and central recipes, with the same branch filter.
        /// </summary>
        public List<StockInsumoDto> ObtenerStockInsumosEnRecetaCentral(string pCodSucursal, EVNETECEntities contexto)
        {
            return ObtenerStockInsumosEnReceta("Central", pCodSucursal, contexto);
        }

        /// <summary>
        /// Balance report over the local catalogue.
        /// </summary>
        public DataTable StockInsumoSaldos(string pCodSuc, string pArticulo, EVNETECEntities contexto)
        {
            return StockInsumoSaldos(string.Empty, pCodSuc, pArticulo, contexto);
        }

        /// <summary>
        /// Balance report over the central catalogue, joined to the same branch balances.
        /// </summary>
        public DataTable StockInsumoSaldosCentral(string pCodSuc, string pArticulo, EVNETECEntities contexto)
        {
            return StockInsumoSaldos("Central", pCodSuc, pArticulo, contexto);
        }

        /// <summary>
        /// Supplies used in at least one recipe that have a balance row at the branch (an empty
        /// branch code matches every branch), with both unit names. pSufijo "" reads StockInsumo
        /// and RecetasDetalle; "Central" reads StockInsumoCentral and RecetasDetalleCentral. The
        /// balance table is the same for both, as in ObtieneStockInsumosSaldoActualCentral. The
        /// suffix is concatenated into the SQL, so it must stay one of these two literals.
        /// </summary>
        private List<StockInsumoDto> ObtenerStockInsumosEnReceta(string pSufijo, string pCodSucursal, EVNETECEntities contexto)
        {
            // LEFT JOINs keep supplies that have no unit row, giving them null unit names, unlike
            // the INNER JOINs of the search. The branch test sits inside a subquery, so each
            // supply appears once however many branches hold it.
            string SQLComando = string.Format(@"SELECT S.*, U.DescripcionUnidad as Unidad, U2.DescripcionUnidad as Unidad2 FROM SOLTENIX.StockInsumo{0} S
                            LEFT JOIN SOLTENIX.Unidades U ON S.CodUnidad = U.CodUnidad
                            LEFT JOIN SOLTENIX.Unidades U2 ON S.CodUnidad2 = U2.CodUnidad
                            WHERE S.CodInsumo IN (SELECT CodInsumo FROM SOLTENIX.RecetasDetalle{0})
                            AND S.CodInsumo IN (SELECT CodInsumo FROM SOLTENIX.StockInsumoSaldoActual WHERE CodSucursal = @chrCodSucursal OR @chrCodSucursal = '')
                            ORDER BY S.CodInsumo", pSufijo);

            SqlParameter pCodSucursal2 = new SqlParameter("chrCodSucursal", pCodSucursal);
            List<StockInsumoDto> Item = contexto.Database.SqlQuery<StockInsumoDto>(SQLComando, pCodSucursal2).ToList();
            return Item;
        }

        /// <summary>
        /// Current balance, minimum and maximum of each supply of the branch whose name contains
        /// pArticulo, with its family (the parent's name) and unit; same pSufijo rule as above.
        /// </summary>
        private DataTable StockInsumoSaldos(string pSufijo, string pCodSuc, string pArticulo, EVNETECEntities contexto)
        {
            // Balance rows drive the query. The INNER JOIN drops balances whose supply is not in
            // the chosen catalogue, and the self LEFT JOIN gives a null Familia for top-level
            // supplies. A null Activo reads as 0, and an empty pArticulo matches every supply with
            // a name.
            string SQLComando = string.Format(@"SELECT ltrim(rtrim(F.Articulo)) AS Familia, ltrim(rtrim(A.CodInsumo)) AS CodInsumo,
                                ltrim(rtrim(S.Articulo)) AS Articulo, U.DescripcionUnidad, A.Cantidad, A.StockMinimo, A.StockMaximo,
                                ltrim(rtrim(S.CodSap)) AS CodSap, S.CodInsumoPadre, ISNULL(S.Activo, 0) AS Activo
                            FROM SOLTENIX.StockInsumoSaldoActual A
                            INNER JOIN SOLTENIX.StockInsumo{0} S ON A.CodInsumo = S.CodInsumo
                            LEFT JOIN SOLTENIX.StockInsumo{0} F ON S.CodInsumoPadre = F.CodInsumo
                            LEFT JOIN SOLTENIX.Unidades U ON S.CodUnidad = U.CodUnidad
                            WHERE A.CodSucursal = @chrCodSucursal AND S.Articulo LIKE '%' + @vchArticulo + '%'
                            ORDER BY S.CodInsumoPadre, S.CodSap", pSufijo);

            SqlParameter pCodSucursal2 = new SqlParameter("chrCodSucursal", pCodSuc);
            SqlParameter pArticulo2 = new SqlParameter("vchArticulo", pArticulo);
            // Rows are mapped to DatosIngresosMercaderiaDto, then copied into a DataTable by
            // UtilFunciones.ConvertirListaDataTable.
            List<DatosIngresosMercaderiaDto> Item = contexto.Database.SqlQuery<DatosIngresosMercaderiaDto>(SQLComando, pCodSucursal2, pArticulo2).ToList();
            return UtilFunciones.ConvertirListaDataTable(Item);
        }
    }
}
