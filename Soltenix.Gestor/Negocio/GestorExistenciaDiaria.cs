/*
 * Reads daily stock-count state for branches and computes the movement totals that feed each count
 * line. It answers whether templates (plantillas) and their insumos have been confirmed for a day,
 * which count rows are still pending, and how much of an insumo entered, left, moved or was used.
 * Every method receives an EVNETECEntities context from the caller and only reads through it; none
 * saves changes or disposes the context. Most queries run raw SQL through Database.SqlQuery with
 * SqlParameter values and map result columns by name onto DTOs, while a few use LINQ joins and
 * turn anonymous lists into DataTables through UtilFunciones. Six of the ObtenerCantidad methods
 * share one window rule: it starts the day after the latest processed ExistenciaDiaria row for the
 * insumo and branch, or at the earliest source movement when none exists, and its dated sums run
 * through the server's today.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Soltenix.Gestor.Negocio
{
    /// <summary>
    /// Implements IGestorExistenciaDiaria with no fields, so an instance keeps nothing between
    /// calls and methods can be called in any order; the only shared state is the database reached
    /// through the context each call receives.
    /// </summary>
    public class GestorExistenciaDiaria : IGestorExistenciaDiaria
    {
        /// <summary>
        /// Fecha: 15/09/2018
        /// Proposito:Método que verifica si existe existencia diaria
        /// Funcionalidad donde se utiliza: MDIPrincipal y FrmPlantilla06
        /// </summary>
        public bool VerificaExistenciaDiaria(DateTime pFechaExistencia, EVNETECEntities contexto)
        {
            // Looks for any ConteoPlantilla row with Confirmado false, across every branch,
            // template and date; Take(1) limits the query to a single row because only its
            // presence matters.
            var existenciaDiaria = contexto.ConteoPlantilla.Where(x => x.Confirmado == false).Take(1).FirstOrDefault();

            // True means no unconfirmed count exists anywhere, and false means at least one count
            // still waits for confirmation.
            if (existenciaDiaria == null)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Fecha: 22/09/2018
        /// Proposito:Método que verifica que plantillas fueron confirmadas.
        /// Funcionalidad donde se utiliza: MDIPrincipal.
        /// </summary>
        public DataTable PlantillasConfirmadas(EVNETECEntities contexto)
        {
            // Asks the server for the latest Fecha in ConteoPlantilla over all branches and
            // templates, so the value is a maximum whatever the variable name says; ISNULL falls
            // back to the server's current time when the table is empty, so the query always
            // returns one row and First always finds it.
            var varfechaMinima = contexto.Database.SqlQuery<DateTime>("Select isnull(max(fecha), getdate()) as fecha from SOLTENIX.ConteoPlantilla ").First();

            // Only the year, month and day of this copy are used by the query below.
            var fecha = varfechaMinima;

            // Joins confirmed counts to their templates and keeps those on the same calendar day
            // as the reference date whose template is still active. Comparing Year, Month and Day
            // separately drops the time part: a count stored in the evening of the reference day
            // matches a reference taken at midnight of that day.
            var lista = (from c in contexto.ConteoPlantilla
                         join p in contexto.Plantilla on c.CodPlantilla equals p.CodPlantilla
                         where c.Confirmado == true &&
                              c.Fecha.Year == fecha.Year &&
                              c.Fecha.Month == fecha.Month &&
                              c.Fecha.Day == fecha.Day &&
                              p.Activo == true
                         select new
                         {
                             // OrderBy is applied before ToList, so the sort by template
                             // description runs in the database and the list arrives already
                             // ordered.
                             FECHA = c.Fecha,
                             COD_PLANTILLA = c.CodPlantilla,
                             DESCRIPCION = p.DescripcionPlantilla,
                         }).OrderBy(p => p.DESCRIPCION).ToList();

            // The anonymous-type list cannot appear in the method signature, so it is converted by
            // UtilFunciones.ConvertirListaDataTable into the DataTable the caller receives.
            var varTablaDatos = UtilFunciones.ConvertirListaDataTable(lista);

            return varTablaDatos;
        }

        /// <summary>
        /// Fecha:22/09/2018
        /// Proposito:Método que verifica los insumos que faltan confirmar
        /// Funcionalidad donde se usa:MDIPrincipal
        /// </summary>
        public List<InsumosSinConfirmarDto> InsumosSinConfirmar(DateTime pFecha, EVNETECEntities contexto)
        {
            // Builds the set D of distinct insumos that appear in an active PlantillaStock row and
            // are also active in StockInsumo, then removes those that already have a processed
            // ExistenciaDiaria row on the day of @dtmFecha. CONVERT with style 112 renders a
            // datetime as yyyymmdd, so both sides compare as eight-character day strings and the
            // time part plays no role. The requested date is echoed as the Fecha column, so each
            // returned row carries the day it was checked for.
            var sql = string.Format(

                 @"SELECT @dtmFecha as Fecha, D.CodInsumo, D.Articulo  
                                        FROM (SELECT DISTINCT A.CodInsumo, B.Articulo 
                                        FROM SOLTENIX.PlantillaStock A INNER JOIN SOLTENIX.StockInsumo B 
                                        ON A.CodInsumo = B.CodInsumo AND B.ACTIVO = 1
                                        WHERE A.ACTIVO = 1) AS D
                                        WHERE D.CodInsumo NOT IN (SELECT CodInsumo FROM SOLTENIX.ExistenciaDiaria
                                        WHERE CONVERT(CHAR(8),FECHA,112) = CONVERT(CHAR(8),@dtmFecha,112) AND PROCESADO = 1)
                                        ORDER BY D.Articulo "
                );

            // The date travels as a parameter, so the server receives it as a datetime value and
            // the style 112 conversion happens on the server.
            var parameterFECHA = new SqlParameter("dtmFecha", pFecha);

            // SqlQuery maps the Fecha, CodInsumo and Articulo columns onto InsumosSinConfirmarDto
            // by name; ToList runs the query at once, and an empty list means every active
            // template insumo is already processed for that day.
            var varLista = contexto.Database.SqlQuery<InsumosSinConfirmarDto>(
                sql, parameterFECHA).ToList();

            return varLista;
        }

        /// <summary>
        /// Fecha:22/09/2018
        /// Proposito:Método que verifica que plantillas faltan confirmar
        /// Funcionalidad donde se usa:MDIPrincipal
        /// </summary>
        public List<InsumosSinConfirmarDto> PlanillasAConfirmar(DateTime pFecha, EVNETECEntities contexto)
        {
            // Lists active templates with no confirmed ConteoPlantilla row on the day of
            // @dtmFecha. Aliases rename CodPlantilla to CodInsumo and DescripcionPlantilla to
            // Articulo so the rows fit InsumosSinConfirmarDto, the same shape InsumosSinConfirmar
            // returns; callers reading CodInsumo from this list get template codes. The inner join
            // inside the subquery only counts confirmations whose template row exists.
            var sql = string.Format(
                @"SELECT @dtmFecha AS Fecha, A.CodPlantilla CodInsumo, A.DescripcionPlantilla AS Articulo FROM SOLTENIX.PLANTILLA A 
	                                        WHERE A.ACTIVO = 1 AND A.CodPlantilla NOT IN 
	                                        (SELECT A.CodPlantilla FROM SOLTENIX.ConteoPlantilla A 
	                                        INNER JOIN SOLTENIX.PLANTILLA B ON A.CodPlantilla = B.CodPlantilla 
	                                        WHERE A.CONFIRMADO = 1 AND CONVERT(CHAR(8),A.FECHA,112) = CONVERT(CHAR(8),@dtmFecha,112))
	                                        ORDER BY A.DescripcionPlantilla  "
                );

            var parameterFECHA = new SqlParameter("dtmFecha", pFecha);

            // Rows come ordered by template description; an empty list means every active template
            // already has a confirmed count that day.
            var varLista = contexto.Database.SqlQuery<InsumosSinConfirmarDto>(
                sql, parameterFECHA).ToList();

            return varLista;
        }

        /// <summary>
        /// Reporte de Diferencia de Conteo
        /// </summary>
        public List<ReporteDiferenciaConteoDto> ReporteDiferenciaConteo(DateTime pFechaIni, DateTime pFechaFin, string pCodInsumo, EVNETECEntities contexto)
        {
            // Builds per-branch, per-day sums for one insumo over the requested range. The inner
            // join to C keeps only days on which some ConteoPlantilla was confirmed, from any
            // branch or template, and both that join and the range filter compare yyyymmdd
            // strings, so the range is inclusive at both ends and times are ignored. GROUP BY with
            // CUBE also emits subtotal rows with a null branch, a null date or both; the outer
            // WHERE removes those with a null NOMBRE_SUCURSAL, leaving the daily rows plus one
            // range total per branch whose FECHA is null. With FECHA DESC that total sorts after
            // its branch's dated rows, since SQL Server orders nulls lowest.
            var sql = string.Format(
                @"SELECT * FROM 
                                        (SELECT SU.NombreSucursal AS NOMBRE_SUCURSAL, E.FECHA, min(J.Articulo) ARTICULO, min(U.DescripcionUnidad) AS UNIDAD,
	                                        min(OBSERVACIONES) AS 'OBSERVACIONES', sum(E.[INICIAL]) INICIAL, SUM(E.CantIngreso) CANT_INGRESO
		                                        ,SUM(E.CantTraspaso) CANT_TRASPASO, SUM(E.CantDesperdiciada) CANT_DESPERDICIADA,
		                                        SUM(E.CantRefrigerio) CANT_REFRIGERIO
		                                        ,SUM(E.CantControlCalidad) CONTROL_CANTIDAD, SUM(E.InventarioFinal) INVENTARIO_FINAL,
		                                        SUM(E.[USO]) USO, SUM(E.[VENTAS]) VENTAS
		                                        ,(SUM(E.VENTAS) -(((SUM(E.INICIAL) + SUM(E.CantIngreso) + SUM(E.CantTraspaso) )- SUM(E.CantDesperdiciada) - 
		                                        SUM(E.CantRefrigerio) - SUM(E.CantControlCalidad)) - SUM(E.InventarioFinal) )) AS DIFERENCIA
		                                        ,SUM(E.CantVerificada) AS 'CANT_VERIFICADA'
		                                        ,(SUM(E.VENTAS) -(((SUM(E.INICIAL) + SUM(E.CantIngreso) + SUM(E.CantTraspaso) )- SUM(E.CantDesperdiciada) - 
		                                        SUM(E.CantRefrigerio) - SUM(E.CantControlCalidad)) - SUM(E.CantVerificada) )) as 'DIFERENCIA2'
		                                        ,MIN(J.CodInsumoPadre) COD_INSUMO_PADRE, MIN(J.CodSap) COD_SAP	  
		                                        FROM SOLTENIX.ExistenciaDiaria E 
		                                        LEFT JOIN SOLTENIX.StockInsumo J ON E.CodInsumo = J.CodInsumo
		                                        LEFT join SOLTENIX.Sucursales AS SU ON SU.CodSucursal = E.CodSucursal
		                                        LEFT JOIN SOLTENIX.Unidades U ON J.CodUnidad = U.CodUnidad
		                                        INNER JOIN (SELECT DISTINCT convert(char(8),FECHA,112) AS FECHA FROM SOLTENIX.ConteoPlantilla 
		                                        WHERE convert(char(8),FECHA,112) >= convert(char(8),@FECHADESDE,112)
			                                        AND convert(char(8),FECHA,112) <= convert(char(8),@FECHAHASTA,112)
			                                        AND CONFIRMADO = 1) C 
			                                        ON CONVERT(CHAR(8),E.FECHA,112) = C.FECHA
		                                        WHERE E.CodInsumo = @COD_INSUMO
		                                        AND convert(char(8),E.FECHA,112) >= convert(char(8),@FECHADESDE,112)
		                                        AND convert(char(8),E.FECHA,112) <= convert(char(8),@FECHAHASTA,112)
		                                        group by NombreSucursal, E.FECHA with cube
		                                        ) AS A
	                                        WHERE A.NOMBRE_SUCURSAL IS NOT NULL
	                                        ORDER BY NOMBRE_SUCURSAL,FECHA DESC	"
                );
            // The parameter names carry the @ prefix the SQL uses, and each range parameter is
            // referenced twice, once in the confirmed-days subquery and once in the outer filter,
            // so both filters use the same bounds.
            var parameterFECHADESDE = new SqlParameter("@FECHADESDE", pFechaIni);
            var parameterFECHAHASTA = new SqlParameter("@FECHAHASTA", pFechaFin);
            // Every row in a group belongs to this single insumo, so the MIN over ARTICULO,
            // UNIDAD, COD_INSUMO_PADRE and COD_SAP just picks the one catalog value for that
            // group.
            var parameterCOD_INSUMO = new SqlParameter("@COD_INSUMO", pCodInsumo);

            // DIFERENCIA is VENTAS minus (INICIAL + CantIngreso + CantTraspaso − CantDesperdiciada
            // − CantRefrigerio − CantControlCalidad − InventarioFinal), and DIFERENCIA2 uses
            // CantVerificada in place of InventarioFinal. Example: ventas 50, inicial 20, ingreso
            // 40, traspaso 5, desperdicio 2, refrigerio 1, control 1 and final 15 give 50 − (65 −
            // 4 − 15) = 4. Columns map by name onto ReporteDiferenciaConteoDto.
            var varLista = contexto.Database.SqlQuery<ReporteDiferenciaConteoDto>(
                sql, parameterFECHADESDE, parameterFECHAHASTA, parameterCOD_INSUMO).ToList();

            return varLista;
        }

        /// <summary>
        /// Fecha:13/10/2018
        /// Proposito: Método que verifica si la Plantilla-conteo fue confirmada
        /// Funcionalidad donde se usa:FrmPlantilla06
        /// </summary>
        public string VerificaPlantillaConfirmada(string pCodPlantilla, string pCodSucursal, EVNETECEntities contexto)
        {
            // Starts from the database server's clock rather than the client's, so the default day
            // checked is the server's today.
            var fechaHoraActual = contexto.Database.SqlQuery<DateTime>("Select getdate()").First();

            // Finds the latest FechaHora among this branch's Cajeros rows that are closed and
            // inactive; the where clause already fixes the branch, so grouping by CodSucursal
            // yields at most one group and FirstOrDefault gives null when no such cashier exists.
            var fechaHora = (from c in contexto.Cajeros
                             where c.Cerrado == true
                                  && c.Activo == false
                                  && c.CodSucursal == pCodSucursal
                             group c by c.CodSucursal into g
                             select new
                             {
                                 CodSucursal = g.Key,
                                 FechaHora = g.Max(c => c.FechaHora)
                             }).FirstOrDefault();

            // A closed cashier's timestamp replaces the server time, so the check targets the day
            // of the last closing instead of today. Example: a branch that closed late on day D
            // and is checked after midnight on D+1 is still checked against day D; a branch with
            // no closed cashier is checked against today.
            if (fechaHora != null)
                fechaHoraActual = fechaHora.FechaHora;

            // Looks for a confirmed count of this template at this branch on that calendar day,
            // matching Year, Month and Day so the time of day does not matter.
            var confirmado = (from e in contexto.ConteoPlantilla
                              where e.Fecha.Year == fechaHoraActual.Year
                              && e.Fecha.Month == fechaHoraActual.Month
                              && e.Fecha.Day == fechaHoraActual.Day
                              && e.Confirmado == true
                              && e.CodSucursal == pCodSucursal
                              && e.CodPlantilla == pCodPlantilla
                              select e).FirstOrDefault();
            // Only these two exact strings are ever returned, and callers compare against them.
            if (confirmado != null)
                return "CONFIRMADO";
            else
                return "NO CONFIRMADO";
        }

        /// <summary>
        /// Fecha:13/10/2018
        /// Proposito: Método que verifica la plantilla conteo de parte de gerente y Administrador
        /// Funcionalidad donde se usa:FrmPlantilla06
        /// </summary>
        public List<PlantillaExistenciaDiariaDto> PlantillaExistenciaDiariaSinConfirmar(string pCodPlantilla, string pCodSucursal, EVNETECEntities contexto)
        {
            // Returns up to 200 distinct count lines for the template's active stock insumos at
            // the branch, read from ExistenciaDiaria on the day of the latest unconfirmed
            // ConteoPlantilla for that same branch and template. When no unconfirmed count exists,
            // ISNULL substitutes a fixed early day so the comparison is against a concrete day
            // rather than null. Each line starts with CantVerificada equal to Inicial, and Familia
            // is the Articulo of the insumo named by CodInsumoPadre. The U.ACTIVO = 1 filter means
            // an insumo needs a matching active unit to appear, even though Unidades is
            // left-joined.
            var sql = string.Format(

                @"SELECT DISTINCT TOP 200 E.[CodInsumo], I.Articulo, U.DescripcionUnidad
	                                        ,E.Inicial, E.CantIngreso, E.CantTraspaso
	                                        ,E.CantDesperdiciada, E.CantRefrigerio
	                                        ,E.CantControlCalidad, E.InventarioFinal--9
	                                        ,E.Uso,E.Ventas, E.Diferencia--12
	                                        ,E.Inicial AS 'CantVerificada', E.Observaciones--14
	                                        ,(SELECT DISTINCT Articulo FROM SOLTENIX.StockInsumo SI 
	                                        WHERE SI.CodInsumo = I.CodInsumoPadre) AS Familia
		                                    ,E.Fecha, I.CodSap, I.CodInsumoPadre
                                        FROM SOLTENIX.PlantillaStock S
                                        INNER JOIN SOLTENIX.ExistenciaDiaria E ON S.CodInsumo = E.CodInsumo
                                        LEFT JOIN SOLTENIX.StockInsumo I ON S.CodInsumo = I.CodInsumo
                                        LEFT JOIN SOLTENIX.Unidades U ON U.CodUnidad = I.CodUnidad
                                        WHERE U.ACTIVO = 1 AND S.ACTIVO = 1 
                                        AND S.CodPlantilla = @COD_PLANTILLA  
                                        AND E.CodSucursal = @COD_SUCURSAL 
                                        AND CONVERT(CHAR(8),E.Fecha,112) = (SELECT  ISNULL(CONVERT(CHAR(8),max(FECHA),112),'20110101') AS FECHA 
					                                        FROM SOLTENIX.ConteoPlantilla
					                                        where CodSucursal = @COD_SUCURSAL AND CodPlantilla = @COD_PLANTILLA AND Confirmado = 0)
                                        ORDER BY I.CodInsumoPadre,I.CodSap"
            );

            // Each parameter is used twice, in the outer filter and in the subquery that picks the
            // day, so the day chosen always belongs to the same branch and template as the rows
            // returned.
            var parameterCOD_PLANTILLA = new SqlParameter("@COD_PLANTILLA", pCodPlantilla);
            var parameterCOD_SUCURSAL = new SqlParameter("@COD_SUCURSAL", pCodSucursal);

            // Rows come ordered by parent insumo and then SAP code, which keeps the members of a
            // family together in the list.
            var lista = contexto.Database.SqlQuery<PlantillaExistenciaDiariaDto>(
                sql, parameterCOD_PLANTILLA, parameterCOD_SUCURSAL).ToList();

            return lista;
        }

        /// <summary>
        /// Fecha:13/10/2018
        /// Proposito: Método para cargar los insumos de la plantilla Conteo de gerente y administrador
        /// Funcionalidad donde se usa:FrmPlantilla06
        /// </summary>
        public List<PlantillaStockInsumosDto> PlantillaStockInsumos(string pCodPlantilla, EVNETECEntities contexto)
        {
            // Lists the template's active stock insumos with their unit and family, with no date
            // or branch involved. Although StockInsumo and Unidades are left-joined, the I.ACTIVO
            // = 1 and U.ACTIVO = 1 filters discard rows without a match, so only insumos with an
            // active catalog record and an active unit appear. Familia is the Articulo of the
            // insumo named by CodInsumoPadre.
            var sql = string.Format(
                @"SELECT I.CodInsumo, I.Articulo, U.DescripcionUnidad
	                                        ,(SELECT DISTINCT ARTICULO FROM SOLTENIX.StockInsumo SI 
	                                          WHERE SI.CodInsumo = I.CodInsumoPadre) AS Familia
                                        FROM SOLTENIX.PlantillaStock S  
                                        LEFT JOIN SOLTENIX.StockInsumo I ON S.CodInsumo=I.CodInsumo
                                        LEFT JOIN SOLTENIX.UNIDADES U ON U.CodUnidad =I.CodUnidad
                                        WHERE S.ACTIVO= 1 
                                        AND I.ACTIVO=1
                                        AND U.ACTIVO=1
                                        AND S.CodPlantilla = @COD_PLANTILLA 
                                        ORDER BY I.CodInsumoPadre,I.CodSap"
            );

            var parameterCOD_PLANTILLA = new SqlParameter("@COD_PLANTILLA", pCodPlantilla);

            // CodInsumo, Articulo, DescripcionUnidad and Familia map by column name onto
            // PlantillaStockInsumosDto; a template with no active insumos yields an empty list.
            var lista = contexto.Database.SqlQuery<PlantillaStockInsumosDto>(
                sql, parameterCOD_PLANTILLA).ToList();

            return lista;
        }

        /// <summary>
        /// Fecha:13/10/2018
        /// Proposito: Método para cargar existencias repetidas de la plantilla Conteo del  gerente y administrador
        /// Funcionalidad donde se usa:FrmPlantilla06
        /// </summary>
        public List<PlantillaExistenciaDiariaRepetidaDto> ExistenciasRepetidasInsumos(string pCodInsumo, string pCodSucursal, DateTime pFecha, EVNETECEntities contexto)
        {
            // Returns every ExistenciaDiaria row for one insumo at one branch on the calendar day
            // of @dateFECHA, so several rows for the same insumo that day come back as several
            // results. CantVerificada is forced to a decimal zero and Familia to an empty string
            // so the column set lines up with PlantillaExistenciaDiariaRepetidaDto without reading
            // those values from the table.
            var sql = string.Format(

                  @"SELECT E.[CodInsumo], I.Articulo, E.Inicial, E.CantIngreso, E.CantTraspaso
		                                      ,E.CantDesperdiciada, E.CantRefrigerio, E.CantControlCalidad
		                                      ,E.InventarioFinal, E.Uso, E.Ventas, E.Diferencia, cast('0' as decimal) as CantVerificada
                                              , E.Observaciones, '' as Familia
	  
	                                    FROM SOLTENIX.ExistenciaDiaria E 
	                                    LEFT JOIN SOLTENIX.StockInsumo I ON E.CodInsumo = I.CodInsumo
	                                    WHERE E.CodSucursal = @COD_SUCURSAL
	                                    AND E.CodInsumo = @CodInsumo 
	                                    AND CONVERT(char(8),E.Fecha,112) =  CONVERT(char(8),@dateFECHA,112)
	                                    ORDER BY I.CodInsumoPadre, I.CodSap, E.CodInsumo"
                );

            var parameterCODINSUM = new SqlParameter("@CodInsumo", pCodInsumo);
            var parameterCODSUCURSAL = new SqlParameter("@COD_SUCURSAL", pCodSucursal);
            // Only the day part of pFecha matters, since both sides of the date filter are
            // converted to yyyymmdd text.
            var parameterDATE = new SqlParameter("@dateFECHA", pFecha);

            // SqlQuery maps each column by name onto PlantillaExistenciaDiariaRepetidaDto; ToList
            // runs the query at once, and a day with no rows gives an empty list.
            var lista = contexto.Database.SqlQuery<PlantillaExistenciaDiariaRepetidaDto>(
                sql, parameterCODINSUM, parameterCODSUCURSAL, parameterDATE).ToList();

            return lista;
        }

        /// <summary>
        /// Fecha:13/10/2018
        /// Proposito: Método para Verificar si el insumo con sus existencias ya se confirmó
        /// Funcionalidad donde se usa:FrmPlantilla06
        /// </summary>
        public bool VerificaInsumoConfirmadoParaConteo(string pCodInsumo, string pCodSucursal, string pCodPlantilla, EVNETECEntities contexto)
        {
            var fechaActual = contexto.Database.SqlQuery<DateTime>("Select getdate()").First();

            // Se debe de mostrar la existencia que fue confirmada y procesada
            var sql = string.Format(
                  @"DECLARE @vchRESULTADO   bit
	
                                            IF EXISTS(SELECT CodPlantilla FROM SOLTENIX.ExistenciaDiaria 
		                                            WHERE convert(char(8),FECHA,112) IN (SELECT  ISNULL(CONVERT(CHAR(8),max(FECHA),112),'20110101') AS FECHA 
			                                            FROM SOLTENIX.ConteoPlantilla WHERE CodSucursal = @CodSucursal 
			                                            AND CodPlantilla = @CodPlantilla AND CONFIRMADO = 0) AND CodInsumo = @CodInsumo AND
			                                            CodSucursal = @CodSucursal and procesado = 1)

                                            BEGIN
	                                            SET @vchRESULTADO =1
                                            END
                                            ELSE
                                            BEGIN
	                                            SET @vchRESULTADO =0
                                            END

                                            SELECT @vchRESULTADO"
              );

            // The SQL finds the latest unconfirmed ConteoPlantilla date for this branch and
            // template, or a fixed early day when there is none, and tests whether
            // ExistenciaDiaria holds a processed row for the insumo and branch on that day. The
            // batch declares a bit, sets it to 1 or 0 from that test and selects it as its only
            // result.
            var parameterCODPLANTILLA = new SqlParameter("@CodPlantilla", pCodPlantilla);
            var parameterCODSUCURSAL = new SqlParameter("@CodSucursal", pCodSucursal);
            var parameterCodINSUMO = new SqlParameter("@CodInsumo", pCodInsumo);

            // The batch always ends with one SELECT, so First finds a row; the bit maps to bool,
            // where true means the insumo's line for the pending count day is already processed
            // and false means it is not or has no row.
            var resultado = contexto.Database.SqlQuery<bool>(sql, parameterCODPLANTILLA, parameterCODSUCURSAL, parameterCodINSUMO).First();
            return resultado;
        }

        /// <summary>
        /// Returns, as a DataTable, the ExistenciaDiaria rows of one insumo at a branch that
        /// already carry a verified amount, on the branch's latest pending count day, earliest
        /// confirmation first.
        /// </summary>
        public DataTable ObtenerExistenciasRepetidasConformado(string pCodInsumo, string pCodSucursal, EVNETECEntities contexto)
        {
            // obtengo la fecha a la que mostraré la existencia diaria, por causa que ps la plantilla usuario podría
            // estar pendiente en una fecha superior a la del administrador, así que para este caso tomo la fecha 
            // que es menor.
            var parameterCODSUCURSAL = new SqlParameter("@CodSucursal", pCodSucursal);

            // Takes the latest unconfirmed ConteoPlantilla date for the branch across all its
            // templates, with a fixed early day when none exists; the aggregate always yields one
            // row, so FirstOrDefault returns that date rather than DateTime's default.
            var fecha = contexto.Database.SqlQuery<DateTime>
                (@"SELECT  ISNULL(max(FECHA),cast('20110101' as datetime)) AS FECHA 
	                                                        FROM SOLTENIX.ConteoPlantilla
	                                                        where CodSucursal = @CodSucursal AND CONFIRMADO = 0",
                parameterCODSUCURSAL).FirstOrDefault();

            // The inner join to StockInsumo drops rows whose insumo has no catalog record; only
            // rows with a non-null CantVerificada are kept, and matching Year, Month and Day
            // ignores the time stored in Fecha.
            var lista = (from e in contexto.ExistenciaDiaria
                         join s in contexto.StockInsumo on e.CodInsumo equals s.CodInsumo
                         where e.CodSucursal == pCodSucursal
                         && e.CodInsumo == pCodInsumo
                         && e.Fecha.Year == fecha.Year
                         && e.Fecha.Month == fecha.Month
                         && e.Fecha.Day == fecha.Day
                         && e.CantVerificada != null
                         select new
                         {
                             // Ordering by FechaConfirmacion lists the rows in the order they were
                             // confirmed, earliest first.
                             CodInsumo = e.CodInsumo,
                             Articulo = s.Articulo,
                             Inicial = e.Inicial,
                             CantIngreso = e.CantIngreso,
                             CantTraspaso = e.CantTraspaso,
                             CantDesperdiciada = e.CantDesperdiciada,
                             CantRefrigerio = e.CantRefrigerio,
                             CantControlCalidad = e.CantControlCalidad,
                             InventarioFinal = e.InventarioFinal,
                             Uso = e.Uso,
                             Ventas = e.Ventas,
                             Diferencia = e.Diferencia,
                             CantVerificada = e.CantVerificada,
                             Observaciones = e.Observaciones,
                             FechaConfirmacion = e.FechaConfirmacion
                         }).OrderBy(a => a.FechaConfirmacion).ToList();

            // The anonymous-type list is converted by UtilFunciones.ConvertirListaDataTable, since
            // that type cannot leave the method as such.
            var varTablaDatos = UtilFunciones.ConvertirListaDataTable(lista);

            return varTablaDatos;
        }

        /// <summary>
        /// Fecha:13/10/2018
        /// Proposito: Método para Verificar existencia de insumos
        /// Funcionalidad donde se usa:FrmPlantilla06
        /// </summary>
        public decimal ObtenerCantidadInicialExistenciaInsumo(string pCodInsumo, string pCodSucursal, EVNETECEntities contexto)
        {
            // The inner query finds the latest date of a processed ExistenciaDiaria row for this
            // insumo and branch; the outer query then takes the largest CantVerificada among all
            // rows for the same insumo and branch on that calendar day, processed or not. ISNULL
            // returns 0 both when no processed row exists, because the day comparison against null
            // matches nothing, and when every amount that day is null. Example: a processed row on
            // day D with 12 and another row on D with 14 return 14, while a row with 20 on an
            // earlier day is ignored.
            var sql = string.Format(
                @"SELECT  TOP 1 isnull(max(CantVerificada), 0) as CantVerificada
                            FROM  SOLTENIX.ExistenciaDiaria
                            WHERE CodInsumo = @Cod_Insumo
                            AND CodSucursal = @Cod_Sucursal

                            AND convert(char(8),FECHA,112)= convert(char(8),
                            (SELECT top 1 max(FECHA) FROM SOLTENIX.ExistenciaDiaria WHERE Procesado = 1 
                            AND CodSucursal = @Cod_Sucursal and CodInsumo = @Cod_Insumo),112)"
               );

            var parameterCODInsum = new SqlParameter("@Cod_Insumo", pCodInsumo);
            var parameterCODSucur = new SqlParameter("@Cod_Sucursal", pCodSucursal);

            // The aggregate always returns exactly one row, so First finds a value, which SqlQuery
            // reads as a decimal.
            var cantidad = contexto.Database.SqlQuery<decimal>
                (sql, parameterCODInsum, parameterCODSucur).First();

            return cantidad;
        }

        /// <summary>
        /// Fecha:13/10/2018
        /// Proposito: Método para Obtener Ingresos de Mercanicia a la inventario
        /// Funcionalidad donde se usa:FrmPlantilla06
        /// </summary>
        public decimal ObtenerCantidadIngresoExistenciaInsumo(string pCodInsumo, string pCodSucursal, EVNETECEntities contexto)
        {
            // The start day is the day after the latest processed ExistenciaDiaria row for the
            // insumo and branch; adding 1 to a datetime in SQL Server adds one day. Without such a
            // row, warehouse entries start at the earliest entry (Ingreso = 1) for the insumo and
            // pedidos at the earliest FechaConfirmada of a delivered pedido, each falling back to
            // GETDATE(). Three sums then run from the start day through today: warehouse entries,
            // CantidadRecibida of confirmed and delivered pedidos, and EntregasParciales, the last
            // using the pedido start day. BETWEEN on yyyymmdd strings is inclusive at both ends
            // and orders like the dates themselves.
            var sql = string.Format(
               @"---- CALCULO DE FECHA DE INICIO
                                            DECLARE @FECHAINICIO DATETIME
                                            DECLARE @FECHA_INI_INGRESO DATETIME
                                            DECLARE @FECHA_INI_ORDEN DATETIME
                                            DECLARE @FECHA_INI_PEDIDO DATETIME
		
                                            SET @FECHAINICIO=(SELECT top 1 max(FECHA) + 1 FROM SOLTENIX.ExistenciaDiaria 
							                                            where CodInsumo = @CodInsumo
							                                            and CodSucursal = @CodSucursal 
							                                            AND PROCESADO=1)
                                            IF(@FECHAINICIO IS NOT NULL)--ENTONCES LA PLANTILLA EXISTE SE TOMA LA ULTIMA FECHA VERIFICADA
                                            BEGIN
		
	                                            SET @FECHA_INI_INGRESO = @FECHAINICIO
	                                            SET @FECHA_INI_ORDEN = @FECHAINICIO
	                                            SET @FECHA_INI_PEDIDO = @FECHAINICIO
							  
                                            END
                                            ELSE -- ENTONCES ESTA PLANTILLA NO EXISTE 
                                            BEGIN 
                                            --calculo de fecha sin plantilla(cualquier plantilla )
							
	                                            SET @FECHA_INI_INGRESO =(SELECT top 1 ISNULL(MIN(I.Fecha),GETDATE()) FROM SOLTENIX.IngresoSalidasAlmacen I
							                                            INNER JOIN SOLTENIX.IngresoSalidasAlmacenDetalle ID 
							                                            ON I.CodSucursal = ID.CodSucursal AND I.NroIngresoSalida = ID.NroIngresoSalida
                                                                        and convert (char(8),I.Fecha,112) = convert (char(8),ID.Fecha,112) AND i.Ingreso = ID.Ingreso
							                                            WHERE I.CodSucursal = @CodSucursal AND ID.CodInsumo = @CodInsumo  AND I.Ingreso = 1 )			
						
	                                            SET @FECHA_INI_PEDIDO =(SELECT  top 1 ISNULL(MIN(FechaConfirmada),GETDATE()) FROM SOLTENIX.PedidosCentral P 
							                                            INNER JOIN SOLTENIX.PedidosCentralDetalle PD
							                                            ON P.CodSucursal = PD.CodSucursal AND P.NumPedido = PD.NumPedido
							                                            WHERE P.CodSucursal = @CodSucursal AND PD.CodInsumo = @CodInsumo AND P.Entregado = 1 )
							 
                                            END 
                                            ---- CALCULO DE FECHA DE INICIO						        
		
                                            DECLARE @vchRESULTADO numeric(12,4)
                                            SET @vchRESULTADO =(SELECT sum(CANTIDAD )
	                                            FROM SOLTENIX.IngresoSalidasAlmacen A
	                                            inner join SOLTENIX.IngresoSalidasAlmacenDetalle B 
	                                            ON A.NroIngresoSalida = B.NroIngresoSalida AND A.CodSucursal = B.CodSucursal
                                                and convert (char(8),A.Fecha,112) = convert (char(8),b.Fecha,112) AND A.Ingreso = B.Ingreso
	                                            WHERE A.CodSucursal = @CodSucursal
	                                            AND  convert (char(8),A.Fecha,112) BETWEEN convert (char(8),(@FECHA_INI_INGRESO),112) 
	                                            and convert (char(8),getdate(),112)
	                                            AND B.CodInsumo = @CodInsumo
	                                            AND A.Ingreso = 1)
                                            --------------------------------------------------
                                            -------------------------------
                                            DECLARE @vchRESULTADO2 numeric(12,4)

                                            SET @vchRESULTADO2 =(SELECT sum( PD.CantidadRecibida )
							                                            FROM SOLTENIX.PedidosCentral P 
							                                            INNER JOIN SOLTENIX.PedidosCentralDetalle PD 
							                                            ON P.NumPedido = PD.NumPedido AND P.CodSucursal = PD.CodSucursal
							                                            WHERE P.CodSucursal = @CodSucursal   AND P.Confirmado = 1 
							                                            AND  convert(char(8),P.FechaConfirmada,112) BETWEEN convert(char(8),(@FECHA_INI_PEDIDO),112) 
							                                            AND convert(char(8),getdate(),112)
							                                            AND PD.CodInsumo = @CodInsumo AND Entregado = 1);

                                            -------------------------------entregas parciales
                                            DECLARE @vchRESULTADO4 numeric(12,4)
                                            SET @vchRESULTADO4 =(SELECT sum(P.Cantidad)
                                            FROM SOLTENIX.EntregasParciales P
                                            WHERE P.CodSucursal = @CodSucursal 
                                            AND  convert(char(8),P.FECHA,112) BETWEEN convert(char(8),(@FECHA_INI_PEDIDO),112) and convert(char(8),getdate(),112)
                                            AND P.CodInsumo = @CodInsumo);

                                            IF (@vchRESULTADO is  null)
                                            BEGIN
                                                SET @vchRESULTADO=0
                                            END
                                            if ( @vchRESULTADO2 is  null)
                                            begin
                                                SET @vchRESULTADO2=0
                                            end 
                                            if ( @vchRESULTADO4 is  null)
                                            begin
                                                SET @vchRESULTADO4 = 0
                                            end 
                                            DECLARE @vchRESULTADO3 numeric(12,4)
                                            SET @vchRESULTADO3 =  @vchRESULTADO +  @vchRESULTADO2 + @vchRESULTADO4
		
                                            SELECT @vchRESULTADO3"
                );

            // Header and detail rows of IngresoSalidasAlmacen are matched on branch, number,
            // calendar day and Ingreso flag, so a detail only counts under the header of its own
            // day and direction.
            var parameterCODINSUM = new SqlParameter("@CodInsumo", pCodInsumo);
            var parameterCODSUCURSAL = new SqlParameter("@CodSucursal", pCodSucursal);

            // Each null sum is set to 0 before adding, because adding a null in SQL makes the
            // whole total null. Example: entries of 10, received pedidos of 5 and partial
            // deliveries of 2 give 17; with no movements at all the result is 0.
            var cantidad = contexto.Database.SqlQuery<decimal>(
                sql, parameterCODINSUM, parameterCODSUCURSAL).First();

            return cantidad;
        }

        /// <summary>
        /// Fecha:13/10/2018
        /// Proposito: método para Obtener Existencias por Transferencias(Recibidos - Enviados)
        /// Funcionalidad donde se usa:FrmPlantilla06
        /// </summary>
        public decimal ObtenerCantidadTransferenciaExistenciaInsumo(string pCodInsumo, string pCodSucursal, EVNETECEntities contexto)
        {
            //Transferencias realizadas

            var sql = string.Format(
                 @"---- CALCULO DE FECHA DE INICIO
                                        DECLARE @FECHAINICIO DATETIME
                                        DECLARE @FECHA_INI_TRAS DATETIME
		
                                        SET @FECHAINICIO=(SELECT top 1 max(FECHA) + 1 FROM SOLTENIX.ExistenciaDiaria 
							                                        where CodInsumo = @CodInsumo
							                                        and CodSucursal =@CodSucursal 
							                                        AND PROCESADO=1)
                                        IF(@FECHAINICIO IS NOT NULL)--ENTONCES LA PLANTILLA EXISTE SE TOMA LA ULTIMA FECHA VERIFICADA
                                        BEGIN
	                                        SET @FECHA_INI_TRAS = @FECHAINICIO 
                                        END
                                        ELSE
                                        BEGIN
	                                        SET @FECHA_INI_TRAS =(SELECT top 1 ISNULL(MIN(FECHA),GETDATE()) FROM SOLTENIX.TransferenciaSucursal T
							                                        INNER JOIN SOLTENIX.TransferenciaSucursalDetalle TD 
							                                        ON T.NumOperacionTransferencia = TD.NumOperacionTransferencia AND T.SucRecibe = TD.SucRecibe
							                                        AND T.SucSale = TD.SucSale
							                                        WHERE (T.SucRecibe = @CodSucursal OR T.SucSale = @CodSucursal) AND CodInsumo = @CodInsumo)
                                        END

                                        DECLARE @vchRESULTADO  numeric(12,4)
	
                                        if(exists(SELECT sum(Recibido) FROM SOLTENIX.TransferenciaSucursal T
										                INNER JOIN SOLTENIX.TransferenciaSucursalDetalle TD 
							                                ON T.NumOperacionTransferencia = TD.NumOperacionTransferencia AND T.SucRecibe = TD.SucRecibe
							                                AND T.SucSale = TD.SucSale
                                        WHERE T.SucRecibe = @CodSucursal
                                        AND  convert (char(8),FECHA,112) BETWEEN convert (char(8),(@FECHA_INI_TRAS),112) and convert (char(8),getdate(),112)
                                        AND CodInsumo = @CodInsumo AND CONFIRMADO=1))
                                        begin
	                                        SET @vchRESULTADO =(SELECT sum(RECIBIDO)
	                                        FROM SOLTENIX.TransferenciaSucursal T
	                                        INNER JOIN SOLTENIX.TransferenciaSucursalDetalle TD 
	                                        ON T.NumOperacionTransferencia = TD.NumOperacionTransferencia AND T.SucRecibe = TD.SucRecibe
	                                        AND T.SucSale = TD.SucSale
	                                        WHERE T.SucRecibe = @CodSucursal
	                                        AND  convert (char(8),FECHA,112) BETWEEN convert (char(8),(@FECHA_INI_TRAS),112) and convert (char(8),getdate(),112)
	                                        AND TD.CodInsumo = @CodInsumo
	                                        AND CONFIRMADO = 1)
                                        end

                                        DECLARE @vchRESULTADO2  numeric(12,4)
                                        SET @vchRESULTADO2 =(SELECT sum(CANTIDAD) FROM SOLTENIX.TransferenciaSucursal T
		                                        INNER JOIN SOLTENIX.TransferenciaSucursalDetalle TD 
		                                        ON T.NumOperacionTransferencia = TD.NumOperacionTransferencia AND T.SucRecibe = TD.SucRecibe
		                                        AND T.SucSale = TD.SucSale
		                                        WHERE T.SucSale = @CodSucursal
		                                        AND  convert (char(8),FECHA,112) BETWEEN convert (char(8),(@FECHA_INI_TRAS),112) and convert (char(8),getdate(),112)
		                                        AND TD.CodInsumo = @CodInsumo);

                                        IF (@vchRESULTADO is  null)
                                        BEGIN
                                         SET @vchRESULTADO=0
                                        END
                                        if ( @vchRESULTADO2 is  null)
                                        begin
                                         SET @vchRESULTADO2=0
                                        end 
                                        DECLARE @vchRESULTADO3  numeric(12,4)
                                        SET @vchRESULTADO3 =  @vchRESULTADO - @vchRESULTADO2
  
                                        SELECT @vchRESULTADO3"
              );

            // The SQL opens the window the day after the latest processed ExistenciaDiaria row, or
            // else at the earliest transfer of the insumo in which the branch either receives or
            // sends, today if there is none. It then sums Recibido over confirmed transfers the
            // branch received and CANTIDAD over transfers the branch sent, matching header and
            // detail on operation number and both branches; the sent side has no confirmation
            // filter. Each null sum becomes 0 and the result is received minus sent.
            var parameterCODINSUM = new SqlParameter("@CodInsumo", pCodInsumo);
            var parameterCODSUCURSAL = new SqlParameter("@CodSucursal", pCodSucursal);

            // Example: 8 received and 3 sent inside the window give 5; a branch that only sent 3
            // gets −3, so the value can be negative.
            var cantidad = contexto.Database.SqlQuery<decimal>(
                sql, parameterCODINSUM, parameterCODSUCURSAL).First();

            return cantidad;
        }

        /// <summary>
        /// Fecha:13/10/2018
        /// Proposito: Método para Obtener Salidas de mercancia del inventario
        /// Funcionalidad donde se usa:FrmPlantilla06
        /// </summary>
        public decimal ObtenerCantidadSalidaExistenciaInsumo(string pCodInsumo, string pCodSucursal, EVNETECEntities contexto)
        {
            // Mirrors the entry calculation of ObtenerCantidadIngresoExistenciaInsumo but only for
            // warehouse movements with Ingreso = 0. The window opens the day after the latest
            // processed ExistenciaDiaria row, or at the earliest outgoing movement for the insumo
            // at the branch, today when there is none, and closes today. Pedidos and partial
            // deliveries play no part here, and header and detail are matched on branch, number,
            // calendar day and Ingreso flag.
            var sql = string.Format(
                 @"---- CALCULO DE FECHA DE INICIO
                                        DECLARE @FECHAINICIO DATETIME
                                        DECLARE @FECHA_INI_INGRESO DATETIME
                                        DECLARE @FECHA_INI_ORDEN DATETIME
                                        DECLARE @FECHA_INI_PEDIDO DATETIME
		
                                        SET @FECHAINICIO = (SELECT top 1 max(FECHA) + 1 FROM SOLTENIX.ExistenciaDiaria 
							                                        where CodInsumo = @CodInsumo
							                                        and CodSucursal = @CodSucursal 
							                                        AND PROCESADO = 1)
                                        IF(@FECHAINICIO IS NOT NULL)--ENTONCES LA PLANTILLA EXISTE SE TOMA LA ULTIMA FECHA VERIFICADA
                                        BEGIN
		
	                                        SET @FECHA_INI_INGRESO = @FECHAINICIO
	                                        SET @FECHA_INI_ORDEN = @FECHAINICIO
	                                        SET @FECHA_INI_PEDIDO = @FECHAINICIO
							  
                                        END
                                        ELSE -- ENTONCES ESTA PLANTILLA NO EXISTE 
                                        BEGIN 
                                        --calculo de fecha sin plantilla(cualquier plantilla )
							
	                                        SET @FECHA_INI_INGRESO =(SELECT top 1 ISNULL(MIN(A.Fecha),GETDATE()) FROM SOLTENIX.IngresoSalidasAlmacen A
										                                        inner join SOLTENIX.IngresoSalidasAlmacenDetalle B 
										                                        ON A.NroIngresoSalida = B.NroIngresoSalida AND A.CodSucursal = B.CodSucursal
                                                                                and convert (char(8),A.Fecha,112) = convert (char(8),b.Fecha,112) AND A.Ingreso = B.Ingreso
							                                        WHERE A.CodSucursal = @CodSucursal AND CodInsumo = @CodInsumo  AND A.Ingreso = 0 )			
                                        END 
                                        ---- CALCULO DE FECHA DE INICIO						        
		
                                        DECLARE @vchRESULTADO numeric(12,4)
                                        SET @vchRESULTADO =(SELECT sum(CANTIDAD )
	                                        FROM SOLTENIX.IngresoSalidasAlmacen A
	                                        inner join SOLTENIX.IngresoSalidasAlmacenDetalle B 
	                                        ON A.NroIngresoSalida = B.NroIngresoSalida AND A.CodSucursal = B.CodSucursal
                                            and convert (char(8),A.Fecha,112) = convert (char(8),b.Fecha,112) AND A.Ingreso = B.Ingreso
	                                        WHERE A.CodSucursal = @CodSucursal
	                                        AND  convert (char(8),A.Fecha,112) BETWEEN convert (char(8),(@FECHA_INI_INGRESO),112) 
	                                        and convert (char(8),getdate(),112)
	                                        AND B.CodInsumo = @CodInsumo
	                                        AND A.Ingreso = 0)
                                        --------------------------------------------------                                      

                                        IF (@vchRESULTADO is  null)
                                        BEGIN
                                            SET @vchRESULTADO=0
                                        END
           
                                        SELECT @vchRESULTADO"
               );

            var parameterCODINSUM = new SqlParameter("@CodInsumo", pCodInsumo);
            var parameterCODSUCURSAL = new SqlParameter("@CodSucursal", pCodSucursal);

            // A null sum is returned as 0. Example: outgoing movements of 4 and 6 inside the
            // window return 10, read as a decimal.
            var cantidad = contexto.Database.SqlQuery<decimal>(
                sql, parameterCODINSUM, parameterCODSUCURSAL).First();

            return cantidad;
        }

        /// <summary>
        /// Fecha:13/10/2018
        /// Proposito: Método para Consumo Total de Refrigerio
        /// Funcionalidad donde se usa:FrmPlantilla06
        /// </summary>
        public decimal ObtenerCantidadRefrigerioExistenciaInsumo(string pCodInsumo, string pCodSucursal, EVNETECEntities contexto)
        {
            // Sums MaterialUsoProduccion.CANTIDAD for rows with CodTipoProduccion 'R' for the
            // insumo and branch, from the start day through today. The start day is the day after
            // the latest processed ExistenciaDiaria row, or the earliest 'R' row for the insumo at
            // the branch, or today when there is none. A null sum becomes 0 before the single
            // SELECT.
            var sql = string.Format(
                 @"DECLARE @vchRESULTADO2 numeric(12,4)
		
                                        DECLARE @FECHAINICIO DATETIME
                                        DECLARE @FECHA_INI_REFRI DATETIME
				
                                        SET @FECHAINICIO=(SELECT top 1 max(Fecha) + 1 FROM SOLTENIX.ExistenciaDiaria 
							                                        where CodInsumo = @CodInsumo AND CodSucursal =@CodSucursal 
							                                        AND PROCESADO=1)
                                        IF(@FECHAINICIO IS NOT NULL)--ENTONCES LA PLANTILLA EXISTE SE TOMA LA ULTIMA FECHA VERIFICADA
                                        BEGIN
	                                        SET @FECHA_INI_REFRI = @FECHAINICIO
                                        END
                                        ELSE
                                        BEGIN
	                                        SET @FECHA_INI_REFRI = (SELECT top 1 ISNULL(MIN(Fecha),GETDATE()) FROM SOLTENIX.MaterialUsoProduccion 
							                                        WHERE CodSucursal = @CodSucursal AND CodInsumo = @CodInsumo
							                                        AND CodTipoProduccion = 'R')
                                        END

                                        -----------------------------------------------------------------
                                        SET @vchRESULTADO2 =(SELECT sum(M.CANTIDAD)
                                        FROM SOLTENIX.MaterialUsoProduccion M  
                                        WHERE M.CodInsumo = @CodInsumo
                                        AND  convert (char(8),M.FECHA,112) BETWEEN convert (char(8),(@FECHA_INI_REFRI),112) and convert (char(8),getdate(),112)
                                        AND M.CodTipoProduccion = 'R'
                                        AND M.CodSucursal = @CodSucursal)
	
                                        if ( @vchRESULTADO2 is  null)
                                        begin
                                         SET @vchRESULTADO2=0
                                        end 

                                        select @vchRESULTADO2"
               );

            var parameterCODINSUM = new SqlParameter("@CodInsumo", pCodInsumo);
            var parameterCODSUCURSAL = new SqlParameter("@CodSucursal", pCodSucursal);

            // Example: with the last processed row on day D, 'R' rows of 1.5 on D and 2 on D+1
            // return 2, because day D itself lies before the window.
            var cantidad = contexto.Database.SqlQuery<decimal>(
                sql, parameterCODINSUM, parameterCODSUCURSAL).First();

            return cantidad;
        }

        /// <summary>
        /// Fecha:13/10/2018
        /// Proposito: Método para Consumo Total de Control de Calidad
        /// Funcionalidad donde se usa:FrmPlantilla06
        /// </summary>
        public decimal ObtenerCantidadControlCalidadExistenciaInsumo(string pCodInsumo, string pCodSucursal, EVNETECEntities contexto)
        {
            // Same shape as the sum with CodTipoProduccion 'R', but over MaterialUsoProduccion
            // rows of type 'C' for the insumo and branch; the fallback start is the earliest 'C'
            // row for them, or today, and a null sum becomes 0.
            var sql = string.Format(
                @"DECLARE @vchRESULTADO2 numeric(12,4)
		
                                        DECLARE @FECHAINICIO DATETIME
                                        DECLARE @FECHA_INI_CONTROL DATETIME
				
                                        SET @FECHAINICIO=(SELECT top 1 max(FECHA) + 1 FROM SOLTENIX.ExistenciaDiaria 
							                                        where CodInsumo = @CodInsumo
							                                        and CodSucursal =@CodSucursal 
							                                        AND Procesado = 1)
                                        IF(@FECHAINICIO IS NOT NULL)--ENTONCES LA PLANTILLA EXISTE SE TOMA LA ULTIMA FECHA VERIFICADA
                                        BEGIN
	                                        SET @FECHA_INI_CONTROL = @FECHAINICIO 
                                        END
                                        ELSE
                                        BEGIN
	                                        SET @FECHA_INI_CONTROL =(SELECT top 1 ISNULL(MIN(FECHA),GETDATE()) FROM SOLTENIX.MaterialUsoProduccion 
							                                        WHERE CodSucursal=@CodSucursal AND CodInsumo=@CodInsumo
							                                        AND CodTipoProduccion = 'C')
                                        END

                                        -----------------------------------------------------------------
	
                                        SET @vchRESULTADO2 =(SELECT sum(M.CANTIDAD)
                                        FROM SOLTENIX.MaterialUsoProduccion M
                                        WHERE  convert (char(8),M.FECHA,112) BETWEEN convert(char(8),(@FECHA_INI_CONTROL),112) and convert(char(8),getdate(),112)
                                        AND M.CodInsumo = @CodInsumo
                                        AND M.CodSucursal = @CodSucursal
                                        AND CodTipoProduccion = 'C');

                                        if ( @vchRESULTADO2 is  null)
                                        begin
                                            SET @vchRESULTADO2=0
                                        end 
                                        select @vchRESULTADO2"
              );

            var parameterCODINSUM = new SqlParameter("@CodInsumo", pCodInsumo);
            var parameterCODSUCURSAL = new SqlParameter("@CodSucursal", pCodSucursal);

            // Example: with no processed row, 'C' rows of 3 and 1 on earlier days give a window
            // that starts at the first of them, so the result is 4.
            var cantidad = contexto.Database.SqlQuery<decimal>(
                sql, parameterCODINSUM, parameterCODSUCURSAL).First();

            return cantidad;
        }

        /// <summary>
        /// Fecha:13/10/2018
        /// Proposito: Método para Obtener cantidad de Venta
        /// Funcionalidad donde se usa:FrmPlantilla06
        /// </summary>
        public decimal ObtenerCantidadVentasExistenciaInsumo(string pCodInsumo, string pCodSucursal, EVNETECEntities contexto)
        {
            // The start day follows the same rule as the other sums, with the fallback taken from
            // the earliest MaterialUsoProduccion row of type 'F', 'V' or 'P' for the insumo at the
            // branch. The first sum covers those types for the insumo and branch from the start
            // day through today; the second adds MaterialUsoProduccionTemporal rows of the same
            // types for the insumo, filtered by neither branch nor date. Both null sums become 0
            // before they are added.
            var sql = string.Format(
                @"DECLARE @FECHAINICIO DATETIME
                                        DECLARE @FECHA_INI_VENTAS DATETIME
				
                                        SET @FECHAINICIO=(SELECT top 1 max(FECHA) + 1 FROM SOLTENIX.ExistenciaDiaria 
							                                        where CodInsumo = @CodInsumo
							                                        and CodSucursal =@CodSucursal 
							                                        AND PROCESADO=1)
                                        IF(@FECHAINICIO IS NOT NULL)--ENTONCES LA PLANTILLA EXISTE SE TOMA LA ULTIMA FECHA VERIFICADA
                                        BEGIN
	                                        SET @FECHA_INI_VENTAS = @FECHAINICIO --(SELECT top 1 MAX(FECHA_CONFIRMACION) FROM SOLTENIX.EXISTENCIA_DIARIA WHERE PROCESADO=1 AND CodSucursal=@CodSucursal
							                                        --AND CodInsumo = @CodInsumo)
                                        END
                                        ELSE
                                        BEGIN
	                                        SET @FECHA_INI_VENTAS =(SELECT top 1 ISNULL(MIN(FECHA),GETDATE()) FROM SOLTENIX.MaterialUsoProduccion 
							                                        WHERE CodSucursal = @CodSucursal AND CodInsumo = @CodInsumo
							                                        AND (CodTipoProduccion= 'F' or CodTipoProduccion= 'V' or CodTipoProduccion= 'P'))
                                        END

                                        -----------------------------------------------------------------
	
	                                        DECLARE @vchRESULTADO   NUMERIC(12,4)
	
	                                        SET @vchRESULTADO =(SELECT sum(CANTIDAD)
	                                        FROM SOLTENIX.MaterialUsoProduccion
	                                        WHERE CodSucursal = @CodSucursal
	                                        AND convert (char(8),FECHA,112) BETWEEN convert(char(8),(@FECHA_INI_VENTAS),112) and convert (char(8),getdate(),112)
	                                        AND CodInsumo = @CodInsumo
	                                        AND (CodTipoProduccion= 'F' or CodTipoProduccion= 'V' or CodTipoProduccion= 'P'))

	                                        DECLARE @vchRESULTADO2   NUMERIC(12,4)
	
	                                        SET @vchRESULTADO2 =(SELECT sum(CANTIDAD)
	                                        FROM SOLTENIX.MaterialUsoProduccionTemporal
	                                        WHERE CodInsumo = @CodInsumo
	                                        AND (CodTipoProduccion= 'F' or CodTipoProduccion= 'V' or CodTipoProduccion= 'P'))

                                        IF (@vchRESULTADO is  null)
                                        BEGIN
                                            SET @vchRESULTADO = 0
                                        END
                                        if ( @vchRESULTADO2 is  null)
                                        begin
                                            SET @vchRESULTADO2 = 0
                                        end 

                                        DECLARE @vchRESULTADO3   NUMERIC(12,4)
                                        SET @vchRESULTADO3 =  @vchRESULTADO + @vchRESULTADO2

                                        select @vchRESULTADO3"
               );

            var parameterCODINSUM = new SqlParameter("@CodInsumo", pCodInsumo);
            var parameterCODSUCURSAL = new SqlParameter("@CodSucursal", pCodSucursal);

            // Example: 30 in MaterialUsoProduccion inside the window plus 5 in the temporary table
            // return 35; the single numeric result is read as a decimal.
            var cantidad = contexto.Database.SqlQuery<decimal>(
                sql, parameterCODINSUM, parameterCODSUCURSAL).First();

            return cantidad;
        }
    }
}
