/*
 * Wraps the personal-group data operations. Reads go through the IGestorGrupoPersonal gestor,
 * while the insert-or-update is done here, directly against EVNETECEntities, inside a database
 * transaction. The connection string is read once at construction. Each public method except
 * ObtenerCodigo opens and disposes its own context with it. Failures are not thrown to the caller:
 * the filter returns null, and the save returns the exception message instead of "OK".
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Soltenix.Comun.Utils;

namespace Soltenix.Gestor.Managers
{
    public class GrupoPersonalManger
    {
        /// <summary>
        /// Gestor that runs the queries; each manager instance creates its own GestorGrupoPersonal.
        /// </summary>
        IGestorGrupoPersonal _GestorGrupoPersonal;
        private readonly string _CadenaConexion;
        public GrupoPersonalManger()
        {
            _GestorGrupoPersonal = new GestorGrupoPersonal();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        /// <summary>
        /// Método que devuelve el código del nuevo grupo de personal
        /// </summary>
        /// <param name="contexto"></param>
        /// <returns></returns>
        public String ObtenerCodigo(EVNETECEntities contexto)
        {
            // Unlike the other methods, this one uses the context the caller supplies, so the
            // caller decides its lifetime and transaction, and nothing is caught here.
            return _GestorGrupoPersonal.ObtenerCodigo(contexto);
        }

        public List<GrupoPersonalDto> FiltrarDatosGrupoPersonal<GrupoPersonalDto>(String pDescripcion
                                                                                    , Boolean pBuscaPuntoVenta)
        {            
            using (EVNETECEntities Contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {                    
                    // The type argument is passed straight on to the gestor; any exception,
                    // including a failed connection, is caught below and turned into null.
                    return _GestorGrupoPersonal.FiltrarDatosGrupoPersonal<GrupoPersonalDto>(pDescripcion
                                                                    , pBuscaPuntoVenta
                                                                    , Contexto);
                }
                catch (Exception ex)
                {
                    String s = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Método que inserta o actualiza los datos de un Grupo de Personal
        /// </summary>
        /// <param name="pCodGrupoPersonal"></param>
        /// <param name="pDescripcion"></param>
        /// <param name="pActivo"></param>
        /// <returns></returns>
        public String InsertaUpdateGrpoPersonal(String pCodGrupoPersonal, String pDescripcion, Boolean pActivo)
        {
            String rpta;
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                using (var dbContextTransaction = contexto.Database.BeginTransaction())
                {
                    try
                    {
                        // SingleOrDefault throws if more than one row has this code; that
                        // exception is caught below and its message becomes the return value.
                        var GrupoPersonalSelect = contexto.GrupoPersonal.Where(pv => pv.CodGrupoPersonal == pCodGrupoPersonal).SingleOrDefault();

                        // When no row has this code, a new group is added; otherwise the loaded
                        // row is edited in place, and change tracking turns it into an update on
                        // SaveChanges.
                        if (GrupoPersonalSelect == null)
                        {
                            GrupoPersonal grupoPersonal = new GrupoPersonal
                            {
                                CodGrupoPersonal = pCodGrupoPersonal
                                ,
                                Descripcion = pDescripcion
                                ,
                                Activo = pActivo
                            };
                            contexto.GrupoPersonal.Add(grupoPersonal);
                        }
                        else
                        {
                            GrupoPersonalSelect.Activo = pActivo;
                            GrupoPersonalSelect.Descripcion = pDescripcion;
                            GrupoPersonalSelect.CodGrupoPersonal = pCodGrupoPersonal;
                        }
                        contexto.SaveChanges();
                        // The commit comes only after SaveChanges succeeds; the result is the
                        // literal "OK", and any other returned value is an error message.
                        dbContextTransaction.Commit();
                        rpta = "OK";
                    }
                    catch (Exception ex)
                    {
                        String s = ex.Message;
                        dbContextTransaction.Rollback();
                        dbContextTransaction.Dispose();
                        rpta = s;
                    }
                }

            }
            return rpta;
        }

    }
}
