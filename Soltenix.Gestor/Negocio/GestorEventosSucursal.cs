/*
 * Reads event data through an Entity Framework context and returns it as DataTables. Events for
 * one date come from a LINQ projection. The products and supplies of one event come from a raw SQL
 * query mapped onto ProductosInsumosByEventoDto. Both methods take the context from the caller,
 * run their query with ToList, and then build the table with
 * UtilFunciones.ConvertirListaDataTable.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Soltenix.Comun;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Newtonsoft.Json;

namespace Soltenix.Gestor.Negocio
{
	/// <summary>
	/// Holds no state of its own, because each call works only on the context passed in, so the
	/// caller controls that context's lifetime and disposal.
	/// </summary>
	public class GestorEventosSucursal : IGestorEventosSucursal
	{
		/// <summary>
		/// Compares FechaEvento to the given string with exact equality, so the date must be
		/// written in the same text form that is stored. Only the code and name are projected into
		/// an anonymous type, and the result can be an empty list when no event has that date.
		/// </summary>
		public DataTable ObtieneEventosPorFecha(String pFechaEvento, EVNETECEntities contexto)
		{
			var resultado = contexto.Eventos.Where(e => e.FechaEvento == pFechaEvento).Select(e => new
			{
				e.CodEvento,
				e.NombreEvento
			}).ToList();
			// The list is already materialised by ToList, so the database query has run before the
			// table is built.
			DataTable lTablaEventos = UtilFunciones.ConvertirListaDataTable(resultado);
			return lTablaEventos;
		}

		/// <summary>
		/// Returns the event's scheduled supplies and products that have no matching row in
		/// EnviaEvento, each joined back to CronogramaEventos for its Nota. Because EXCEPT returns
		/// distinct rows, identical assignments appear only once. The outer join matches the code
		/// against either CodInsumo or CodProducto. It compares branch names through ISNULL, so
		/// rows with no branch on both sides still match. Encargado and Ruta use plain equality, so
		/// NULL values there do not join. ORDER BY 5,6 sorts by Cantidad and then Producto, which
		/// are the fifth and sixth columns of A.* after Codigo, CodEvento, NombreEvento and
		/// FechaEvento.
		/// </summary>
		public DataTable ObtieneProductosInsumosByEvento(Int32 pCodEvento, EVNETECEntities contexto)
		{
			// Each half lists assignments joined to their schedule, then removes rows already
			// present in EnviaEvento with every selected column equal, so a row counts as sent
			// only when quantity, times, branch, person and route all match. Enviado is therefore
			// always 0 here.
			string query = $@"SELECT A.*, C.Nota FROM 
                                        (SELECT *, CAST(0 AS bit) Enviado 
                                        FROM(SELECT D.CodInsumo Codigo, A.CodEvento, B.NombreEvento, B.FechaEvento, C.Cantidad, 
			                                        '' Producto, D.Articulo as InsumoAdicional, HoraSalida, HoraLlegada, E.NombreSucursal, 
			                                        C.Encargado, C.Ruta
		                                        FROM SOLTENIX.AsignacionProductosInsumos A
		                                        INNER JOIN SOLTENIX.Eventos B ON A.CodEvento = B.CodEvento
		                                        INNER JOIN SOLTENIX.CronogramaEventos C ON A.CodEvento = C.CodEvento 
 				                                        AND A.CodInsumo = C.CodInsumo and a.CodSucursal = c.CodSucursal
		                                        INNER JOIN SOLTENIX.StockInsumo D ON A.CodInsumo = D.CodInsumo
		                                        LEFT JOIN SOLTENIX.Sucursales E ON A.CodSucursal = E.CodSucursal 
		                                        WHERE A.CodInsumo != ''
		                                        AND B.CodEvento = @CodEvento
		                                        AND A.CodEvento = @CodEvento
		                                        EXCEPT
		                                        SELECT a.CodInsumo as Codigo, CodEvento, NombreEvento, FechaEvento, Cantidad, 
		                                        '' Producto, s.Articulo InsumoAdicional, HoraSalida, HoraLlegada, b.NombreSucursal, 
		                                        Encargado, Ruta
		                                        FROM SOLTENIX.EnviaEvento a
		                                        inner join SOLTENIX.Sucursales b on a.CodSucursal = b.CodSucursal
		                                        inner join SOLTENIX.StockInsumo s on a.CodInsumo = s.CodInsumo) INSUMO
                                        UNION ALL
                                        SELECT *, CAST(0 AS bit) Enviado
                                        FROM (SELECT E.CodProducto as Codigo, A.CodEvento, C.NombreEvento, C.FechaEvento, D.Cantidad,
		                                        E.Articulo as Producto, '' InsumoAdicional,
		                                        HoraSalida, HoraLlegada, F.NombreSucursal, D.Encargado, D.Ruta
		                                     FROM SOLTENIX.AsignacionProductosInsumos A
		                                        INNER JOIN SOLTENIX.Eventos C ON A.CodEvento = C.CodEvento
		                                        INNER JOIN SOLTENIX.CronogramaEventos D ON A.CodEvento = D.CodEvento AND A.CodProducto = D.CodProducto and a.CodSucursal = d.CodSucursal
		                                        INNER JOIN SOLTENIX.StockProducto E ON A.CodProducto = E.CodProducto
		                                        LEFT JOIN SOLTENIX.Sucursales F ON A.CodSucursal = F.CodSucursal
		                                        WHERE C.CodEvento = @CodEvento AND A.CodProducto != ''
		                                        AND A.CodEvento = @CodEvento
		                                    EXCEPT 
		                                    SELECT e.CodProducto as Codigo, CodEvento, NombreEvento, FechaEvento, Cantidad, 
                                                t.Articulo Producto, '' InsumoAdicional, HoraSalida,
		                                        HoraLlegada, s.NombreSucursal, Encargado, Ruta
		                                    FROM SOLTENIX.EnviaEvento e
		                                    inner join SOLTENIX.Sucursales s ON e.CodSucursal = s.CodSucursal 
		                                    inner join SOLTENIX.StockProducto t on e.CodProducto = t.CodProducto) ProductoS) A
                                        INNER JOIN SOLTENIX.CronogramaEventos C ON A.CodEvento = C.CodEvento 
                                        AND (A.CODIGO = C.CodInsumo OR A.CODIGO = C.CodProducto)  AND
                                        A.HoraLlegada = C.HoraLlegada AND A.HoraSalida = C.HoraSalida AND
                                        ISNULL(A.NombreSucursal,'') = ISNULL((SELECT SC.NombreSucursal FROM SOLTENIX.Sucursales SC WHERE SC.CodSucursal = C.CodSucursal),'') AND
                                        A.ENCARGADO = C.ENCARGADO AND A.RUTA = C.RUTA 
                                        WHERE C.CodInsumo != '' OR isnull(C.CodProducto,'') != ''
                                        ORDER BY 5,6";
			// The event code goes in as a parameter and is used in both halves; the same
			// SqlParameter instance is only added once.
			var parameter = new SqlParameter("@CodEvento", pCodEvento);
			// SqlQuery takes its parameters as an object array, and the named @CodEvento
			// placeholder binds to this single entry.
			object[] parameters = { parameter };

			// Column names from the query must match ProductosInsumosByEventoDto properties for
			// the values to be filled in.
			var resultado = contexto.Database.SqlQuery<ProductosInsumosByEventoDto>(query, parameters).ToList();

			// ToList has already executed the SQL, so the table is built from DTOs that are fully
			// read.
			DataTable lTablaEventos = UtilFunciones.ConvertirListaDataTable(resultado);
			// The returned table has one row per DTO and can be empty when every scheduled item
			// for the event already appears in EnviaEvento.
			return lTablaEventos;
		}
	}
}
