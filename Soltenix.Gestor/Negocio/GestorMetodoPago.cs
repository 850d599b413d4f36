/*
 * Builds the payment-method pick list by merging online payment forms, other payment forms and
 * four fixed entries, keeping only the active ones.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace Soltenix.Gestor.Negocio
{
    public class GestorMetodoPago : IGestorMetodoPago
    {

        #region filtro datos
        public List<MetodoPagoDto> FiltroDatos<MetodoPagoDto>(string pDescripcion, bool pListado, EVNETECEntities contexto)
        {
            var query = string.Format($@"select cast(CodMetodoPago as varchar(3)) as CodMetodoPago , Descripcion, Activo  from
		                                (							
											select FormaPagoOnlineId +20  as CodMetodoPago, nombre AS Descripcion,Activo from soltenix.FormaPagosOnline 
											UNION
											select id+50 as CodMetodoPago,  NOMBRE AS Descripcion, Activo from soltenix.FormasPago
                                            UNION
                                            select 0 as CodMetodoPago, 'TODOS' as Descripcion,cast(1 as bit) as Activo 
											UNION
											select 1 as CodMetodoPago, 'EFECTIVO' as Descripcion,cast(1 as bit) as Activo 
											UNION
											select 2 as CodMetodoPago, 'TARJETA' as Descripcion,cast(1 as bit) as Activo 
											UNION
											select 3 as CodMetodoPago, 'Cuentas x Cobrar' as Descripcion,cast(1 as bit) as Activo 
		                                ) as a
		                                where activo=1");

            // There is no try block, so SQL errors propagate to the caller unwrapped.
            return contexto.Database.SqlQuery<MetodoPagoDto>(query).ToList();
        }
        #endregion
    }
}
