/*
 * Supplies the database server's current time through the caller's context.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Linq;

namespace Soltenix.Gestor.Negocio
{
    public class GestorNotasCredito : IGestorNotasCredito
    {
        #region Manejo fechas
        public DateTime ObtenerFechaMaximoCajero(EVNETECEntities contexto)
        {
            // getdate() yields one row per Cajeros row; First throws InvalidOperationException if
            // that table is empty.
            return contexto.Database.SqlQuery<DateTime>("select getdate() from SOLTENIX.Cajeros").First();
        }
        #endregion

    }
}
