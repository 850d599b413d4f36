/*
 * Runs query text against the EVNETECEntities context passed to the constructor and returns rows
 * typed as T. It goes either through the context's ObjectContext or through Dapper on the
 * context's own connection.
 */
using Soltenix.Comun.Entidad;
using Soltenix.Poco.Entity_Manager;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;
using System.Linq;

namespace Soltenix.Poco.Conexion
{
    public class Conexion<T>
    {
        private EVNETECEntities contextoFacturacion;               
        public Conexion(EVNETECEntities contexto)
        {           
            contextoFacturacion = contexto;          
        }       

        public List<T> EntidadQuery(String query)
        {
            ObjectContext xx = ((IObjectContextAdapter)this.contextoFacturacion).ObjectContext;
            // CreateQuery expects Entity SQL, not T-SQL, and ToList runs it at once; a query with
            // no matches gives an empty list.
            var registros = xx.CreateQuery<T>(query).ToList();            
            return registros;
        }

        public Resultado QueryGenerica(String query)
        {
            Resultado r = new Resultado();
            // The connection belongs to the context, so it is left undisposed for later work on the
            // same context.
            var conn = contextoFacturacion.Database.Connection;
            {
                try
                {
                    // Dapper maps result columns to T's members by name. Any exception sets
                    // Correcto to false and leaves DatoAdicional unassigned.
                    r.DatoAdicional = conn.Query<T>(query);
                    r.Correcto = true;
                }
                catch (Exception)
                {
                    r.Correcto = false;
                }
                return r;
            }
        }
    }
}
