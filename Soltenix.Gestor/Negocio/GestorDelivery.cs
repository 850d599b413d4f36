/*
 * Reports whether a delivery is flagged as priority, reading its rows in the delivery attention
 * history and answering false when none exist.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Soltenix.Comun;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Newtonsoft.Json;
using System.Collections.Generic;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Negocio
{
	public class GestorDelivery : IGestorDelivery
	{
		public Boolean ObtenerPrioridadParaDelivery(Int32 pNumDelivery, EVNETECEntities contexto)
		{
			// Loads the priority flag of every matching history row, and the first row the query
			// returns decides the result.
			List<Boolean> lRetorno = contexto.HistorialAtencionDelivery.Where(d => d.Delivery == pNumDelivery).Select(d => d.Prioridad).ToList();
			if (lRetorno.Count > 0)
				return lRetorno.First();
			else
				return false;
		}
	}
}
