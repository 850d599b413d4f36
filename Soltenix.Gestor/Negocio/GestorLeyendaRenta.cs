/*
 * Saves and lists LeyendaRenta records. Saving is an insert-or-update keyed on CodLeyenda inside a
 * database transaction, and listing reads the whole table with raw SQL into DTOs.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos.Configuracion;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Soltenix.Gestor.Negocio
{
    public class GestorLeyendaRenta : IGestorLeyendaRenta
    {
        /// <summary>
        /// Returns true only after the commit. Any exception during lookup or save rolls the
        /// transaction back and yields false, so callers get no exception detail.
        /// </summary>
        public bool GrabarLeyendaRenta(string pCodigo, string pLeyenda, bool pActivo, EVNETECEntities contexto)
        {
            using (var transaction = contexto.Database.BeginTransaction())
            {
                try
                {
                    // If a row with this code exists it is changed in place; otherwise a new row
                    // is added with the same three values.
                    var leyendaModificar = contexto.LeyendaRenta.FirstOrDefault(x => x.CodLeyenda.Equals(pCodigo)); //Buscamos registro a editar
                    if (leyendaModificar != null) //Modificar existente
                    {
                        leyendaModificar.CodLeyenda = pCodigo;
                        leyendaModificar.Activo = pActivo;
                        leyendaModificar.Leyenda = pLeyenda;
                    }
                    else //Ingresar nuevo
                        contexto.LeyendaRenta.Add(new LeyendaRenta { Activo = pActivo, CodLeyenda = pCodigo, Leyenda = pLeyenda });

                    // SaveChanges writes the tracked update or the insert inside the open
                    // transaction, and Commit makes it durable.
                    contexto.SaveChanges();
                    transaction.Commit();
                    return true;
                }
                catch (System.Exception e)
                {
                    var error = e.Message;
                    transaction.Rollback();
                    transaction.Dispose();
                    return false;
                }
            }
        }

        public List<LeyendaRentaDto> ObtieneLeyendaRenta(EVNETECEntities contexto)
        {
            // SELECT * maps columns by name onto LeyendaRentaDto properties.
            List<LeyendaRentaDto> lista = contexto.Database.SqlQuery<LeyendaRentaDto>("SELECT *  FROM SOLTENIX.LeyendaRenta").ToList();
            return lista;
        }
    }
}
