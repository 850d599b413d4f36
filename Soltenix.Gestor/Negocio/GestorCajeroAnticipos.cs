/*
 * Finds the open cash-register shift for a cashier and computes how much that shift has sold minus
 * its cash advances. Both methods use the caller's EVNETECEntities context: the first reads the
 * shift through LINQ, the second runs raw T-SQL. The habilitation number returned by the first
 * method is the kind of key the second one takes.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Comun.Utils;
using System.Data;

namespace Soltenix.Gestor.Negocio
{
    public class GestorCajeroAnticipos : IGestorCajeroAnticipos
    {

        /// <summary>
        /// Returns the cashier's open shift in a branch as a DataTable, not as typed objects.
        /// </summary>
        public DataTable ObtenerFechaAnticiposCajero(string pCodUsuario, string pCodSucursal, EVNETECEntities contexto)
        {
            // Joins Cajeros with Personal on the cashier user code. A shift matches only if it is
            // active, not closed and its turn is not closed. More than one matching shift gives
            // more than one row.
            var cajero = (from a in contexto.Cajeros
                          join p in contexto.Personal
                          on
                              a.CodUsuarioCajero equals p.CodUsuario
                          where
                              a.CodUsuarioCajero == pCodUsuario
                          where
                              a.CodSucursal == pCodSucursal
                          where
                              a.Activo == true
                          where
                              a.Cerrado == false
                          where
                              a.CierreTurno == false
                          select new
                          {
                              // The shift's date-time, turn and habilitation number, with the name
                              // built from trimmed first name and both surnames joined by spaces.
                              Fecha = a.FechaHora,
                              Turno = a.Turno,
                              NroHabilitacionCajero = a.NroHabilitacionCajero,
                              Nombre = p.Nombre.Trim() + " " + p.Paterno.Trim() + " " + p.Materno.Trim()
                          }).ToList();
            // The anonymous-typed list is handed to the shared helper, which turns it into the
            // returned table.
            var cajeroDt = UtilFunciones.ConvertirListaDataTable(cajero);

            return cajeroDt;
        }

        /// <summary>
        /// Returns the shift's net sales in bolivianos, with dollar advances converted at the given
        /// rate.
        /// </summary>
        public decimal MontoVendidoCajero(int pNroHabilitacionCajero, decimal pCotizacionDolar, EVNETECEntities contexto)
        {


            // Sales sum COBRADO over rows not in state 'A'. Rows with COBRADO = 0 and DESCUENTO =
            // ANOTADO count ANOTADO instead. Both advance sums fall back to 0 when there are no
            // rows. For example, 1000 sold, 200 Bs and 50 USD in advances at 6.96 gives 1000 -
            // (200 + 348) = 452. A NULL total becomes 0.
            string Query = string.Format(@"DECLARE @vchrRESULTADO NUMERIC(12,2)
                                            
                                            SET @vchrRESULTADO=0
	
                                            SET @vchrRESULTADO = (SELECT SUM(A.VENTAS) VENTAS
	                                            FROM (SELECT COBRADO AS VENTAS
		                                            FROM [SOLTENIX].[FacturTemp] 
		                                            WHERE NroHabilitacionCajero IN (SELECT NroHabilitacionCajero FROM SOLTENIX.CAJEROS 
			                                            WHERE NroHabilitacionCajero = @intNroHabilitacionCajero )
				                                            AND ESTADO != 'A' AND NOT (COBRADO = 0 AND DESCUENTO = ANOTADO)
	                                            UNION ALL 
	                                            SELECT case 
	                                            when COUNT(anotado)=0 then 0 else sum(ANOTADO) end AS VENTAS
	                                            FROM [SOLTENIX].[FacturTemp]
	                                            WHERE NroHabilitacionCajero = @intNroHabilitacionCajero
		                                            AND ESTADO != 'A' AND COBRADO = 0 AND DESCUENTO = ANOTADO) AS A)
			
                                            DECLARE @vchrMONTOBs NUMERIC(12,2)
                                            DECLARE @vchrMONTOSus NUMERIC(12,2)

                                            set @vchrMONTOBs=(SELECT case when COUNT(AnticipoBs) = 0 then 0 else sum(AnticipoBs) end AS anticipo
				                                            FROM [SOLTENIX].CajerosAnticipos
				                                            where [NroHabilitacionCajero] = @intNroHabilitacionCajero)
					
                                            set @vchrMONTOSus=(SELECT case when COUNT(AnticipoUs)=0 then 0 else(sum(AnticipoUs) * @cotiz)
						                                            end AS  anticipo
					                                            FROM [SOLTENIX].CajerosAnticipos
					                                            where [NroHabilitacionCajero] = @intNroHabilitacionCajero)		
		
                                            SET @vchrRESULTADO=@vchrRESULTADO - (@vchrMONTOBs+@vchrMONTOSus)
  
                                            IF @vchrRESULTADO IS NULL 
                                            BEGIN
	                                            SET @vchrRESULTADO = 0
                                            END

                                            select @vchrRESULTADO");



            // Both names must match the variables used in the SQL text above.
            var pNroHabilitacionCajeroDb = new SqlParameter("@intNroHabilitacionCajero", pNroHabilitacionCajero);
            var pCotizacionDolarDb = new SqlParameter("@cotiz", pCotizacionDolar);

            // The batch ends with a single-value select, so the first row holds the result.
            var montoVendidoCajero = contexto.Database.SqlQuery<decimal>(Query, pNroHabilitacionCajeroDb, pCotizacionDolarDb).FirstOrDefault();


            return montoVendidoCajero;
        }


    }
}
