/*
 * Stores occasional-client records keyed by Ci, either through Entity Framework directly or
 * through a stored procedure that receives the record as JSON. Each call opens its own
 * EVNETECEntities context on the connection string read once in the constructor.
 */
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Newtonsoft.Json;
using System;
using System.Linq;

namespace Soltenix.Gestor.Managers
{
    public class ClientesEventualManager
    {
        private string _CadenaConexion;
        public ClientesEventualManager()
        {
            _CadenaConexion = Soltenix.Comun.Utils.ConexionBDCOI.CadenaConexion();
        }

        public bool InsertUpdateClientesEventual(ClientesEventual pClientesEventual)
        {
            using (EVNETECEntities context = new EVNETECEntities(_CadenaConexion))
            {
                using (var dbContextTransact = context.Database.BeginTransaction())
                {
                    try
                    {
                        // Either branch below ends the same way: every existing row with this Ci
                        // is removed and the given record is added, so after commit the passed
                        // record replaces all earlier rows for that Ci.
                        var standardDate = context.ClientesEventual.Where(f => f.Ci == pClientesEventual.Ci).Select(f => new { Fecha = f.Fecha, Ci = f.Ci }).ToList();

                        if (standardDate.Count > 0)
                        {
                            var ci = context.ClientesEventual.Where(c => c.Ci == pClientesEventual.Ci).ToList();
                            if (ci.Count == 0)
                            {
                                context.ClientesEventual.Add(pClientesEventual);
                            }
                            else
                            {
                                // The removals and the insert reach the database in the single
                                // SaveChanges below; if it throws, the transaction rolls both back
                                // and the method returns false.
                                context.ClientesEventual.RemoveRange(ci);
                                context.ClientesEventual.Add(pClientesEventual);
                            }
                        }
                        else
                        {
                            context.ClientesEventual.Add(pClientesEventual);
                        }

                        context.SaveChanges();
                        dbContextTransact.Commit();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        var error = ex.Message;
                        dbContextTransact.Rollback();
                        return false;
                    }

                }
            }
        }

        public ResultadoDto Sp_ClientesEventualInsertUpdate(ClientesEventualDto pEntidad, int pOpciones)
        {
            try
            {
                // The DTO is serialized with Newtonsoft into @pEntidad, and pOpciones is passed
                // through unchanged to @pOpciones.
                var entidad = JsonConvert.SerializeObject(pEntidad);
                using (EVNETECEntities context = new EVNETECEntities(_CadenaConexion))
                {
                    string Sql = " EXEC  [SOLTENIX].[spClientesEventualInsertUpdate]  @pEntidad, @pOpciones";

                    var Param1 = new System.Data.SqlClient.SqlParameter("@pEntidad", entidad);
                    var Param2 = new System.Data.SqlClient.SqlParameter("@pOpciones", pOpciones);
                    object[] param = { Param1, Param2 };

                    var Data = context.Database.SqlQuery<ResultadoDto>(Sql, param);

                    var Result = Data.ToList();
                    // First throws when the procedure returns no row; the catch then rethrows with
                    // the original exception kept as the inner exception.
                    var first = Result.First();

                    return first;

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
        }
    }
}
