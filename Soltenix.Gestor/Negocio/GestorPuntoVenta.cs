/*
 * Searches, lists, numbers and saves point-of-sale rows in SOLTENIX.PuntoDeVenta, using the
 * EVNETECEntities context the caller passes in. InsertaUpdatePuntoVenta is the only method that
 * writes, and it does so inside its own transaction. The methods share no state.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Soltenix.Gestor.Negocio
{
    public class GestorPuntoVenta : IGestorPuntoVenta
    {
        public List<PuntoDeVentaDto> FiltroDatos<PuntoDeVentaDto>(string pDescripcion, bool pListado, EVNETECEntities contexto)
        {
            string sql = string.Empty;

            // Both branches match by substring. With the text '2', the code branch finds codes
            // such as '2', '12' and '20'.
            if (pListado)
                sql = "SELECT * FROM SOLTENIX.PuntoDeVenta WHERE Descripcion LIKE '%' + @pDescripcion + '%'";
            else
                sql = "SELECT * FROM SOLTENIX.PuntoDeVenta WHERE CodPuntoDeVenta LIKE '%' + @pDescripcion + '%'";

            System.Data.SqlClient.SqlParameter pesquisa = new System.Data.SqlClient.SqlParameter("pDescripcion", pDescripcion);

            object[] paramentros = new object[] { pesquisa };

            List<PuntoDeVentaDto> lista = contexto.Database.SqlQuery<PuntoDeVentaDto>(sql, paramentros).ToList();

            return lista;
        }
        public bool InsertaUpdatePuntoVenta(string pCodPuntoVenta, string pDescripcion, bool pActivo, EVNETECEntities contexto)
        {
            // The save runs in an explicit transaction. On success, SaveChanges runs and then
            // Commit. On any exception, the transaction is rolled back and false is returned.
            using (var dbContextTransaction = contexto.Database.BeginTransaction())
            {
                try
                {
                    // The row is found by its code; SingleOrDefault throws if more than
                    // one matches.
                    var result = contexto.PuntoDeVenta.Where(pv => pv.CodPuntoDeVenta == pCodPuntoVenta).SingleOrDefault();

                    if (result == null)
                    {
                        PuntoDeVenta nuevoItem = new PuntoDeVenta
                        {
                            CodPuntoDeVenta = pCodPuntoVenta,
                            Descripcion = pDescripcion,
                            Activo = pActivo
                        };

                        contexto.PuntoDeVenta.Add(nuevoItem);
                    }
                    else
                    {
                        // Reached when the code exists, so the description and state are updated.
                        result.Activo = pActivo;
                        result.Descripcion = pDescripcion;
                        // This assigns the same code the row was found by, so the code value does
                        // not change.
                        result.CodPuntoDeVenta = pCodPuntoVenta;
                    }

                    contexto.SaveChanges();
                    dbContextTransaction.Commit();

                    return true;
                }
                catch (Exception ex)
                {
                    string exInterno = ex.Message;
                    dbContextTransaction.Rollback();
                    dbContextTransaction.Dispose();
                    return false;
                }
            }
        }
        /// <summary>
        /// Returns the highest code as a number, or 0 when empty; a
        /// non-numeric code makes int.Parse throw.
        /// </summary>
        public int ObtenerCodigo(EVNETECEntities contexto)
        {
            int codigo = 0;

            // The codes are loaded into memory because int.Parse cannot be translated to SQL.
            // Comparing them as numbers lets '12' beat '9', which string ordering would not do.
            List<string> codigos = contexto.PuntoDeVenta.Where(x => x.CodPuntoDeVenta != null).Select(x => x.CodPuntoDeVenta).ToList();
            if (codigos.Count > 0)
            {
                codigo = codigos.Max(c => int.Parse(c));
            }
            return codigo;

        }
        public List<PuntoVentaLista> ObtieneListaPuntoVenta<PuntoVentaLista>(EVNETECEntities contexto)
        {
            // Every row gets parent '0' and a description prefixed with its code. The caller picks
            // the row type, which is filled by column name; inactive rows are included.
            List<PuntoVentaLista> lista = contexto.Database.SqlQuery<PuntoVentaLista>("SELECT '0' as CodPuntoVentaPadre, CodPuntoDeVenta, CodPuntoDeVenta + ' ' + Descripcion as Descripcion FROM SOLTENIX.PuntoDeVenta").ToList();

            return lista;
        }
    }
}
