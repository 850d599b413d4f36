/*
 * Wraps the insumo and plantilla gestors for inventory screens, plus one write path that stores
 * plantilla–insumo stock links directly. Some read methods take an open EVNETECEntities context
 * from the caller and leave its lifetime to them. ListaInsumos and InsertarPlanillaStock instead
 * open and dispose their own context, using the connection string read once in the constructor.
 * ListaInsumos and PlantillaByInsumo turn any exception into a null result. The other reads let
 * exceptions reach the caller, and InsertarPlanillaStock rethrows them wrapped.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Inventarios;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;

namespace Soltenix.Gestor.Managers
{
    public class InventariosManager
    {
        private readonly IGestorInsumo gestorInsumo;
        private readonly IGestorPlantilla gestorPlantilla;

        /// <summary>
        /// Read once at construction; every context this class creates itself is opened with it.
        /// </summary>
        private readonly string _CadenaConexion ;
        public InventariosManager()
        {
            gestorInsumo = new GestorInsumo();
            gestorPlantilla = new GestorPlantilla();
            _CadenaConexion = Soltenix.Comun.Utils.ConexionBDCOI.CadenaConexion();
        }

        /// <summary>
        /// Runs on the caller's context without disposing it; exceptions from the gestor are not
        /// caught here.
        /// </summary>
        public List<PlantillaInsumosDto> ListaInsumosPorFiltro(string pArticulo, EVNETECEntities contexto)
        {
            return gestorInsumo.ListaInsumoFiltro(pArticulo, contexto);
        }

        public List< PlantillaInsumosDto> ListaInsumos()
        {
            // The context is disposed when the method leaves the using block, on the success path
            // and on the null path alike.
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    return gestorInsumo.ListaInsumos(contexto);
                }
                catch (Exception ex)
                {
                    var vMensaje = ex.Message;
                    // Any failure yields null instead of an exception, so callers must check for
                    // null; the message is only kept in a local.
                    return null;
                }
                
            }
        }

        public List<PlantillaStockLista> ListaPlantillasPorCodInsumo(string pCodInsumo, EVNETECEntities contexto)
        {
            return gestorPlantilla.ListaPlantillasPorCodInsumo(pCodInsumo, contexto);
        }

        public List<string> PlantillaByInsumo(string pCodInsumo, EVNETECEntities contexto)
        {
            try
            {
                var vPlantillas = gestorPlantilla.PlantillaByInsumo(pCodInsumo, contexto);
                return vPlantillas;
            }
            catch (Exception ex)
            {
                var vMensaje = ex.Message;
                // Same null-on-failure rule as ListaInsumos, but the context here belongs to the
                // caller.
                return null;
            }
        }

        public List<PlantillaInsumoLista> ObtienePlantillaStockPorInsumo(string pCodInsumo, EVNETECEntities contexto)
        {
            return gestorPlantilla.ObtienePlantillaStockPorInsumo(pCodInsumo, contexto);
        }

        /// <summary>
        /// Upserts each item by the pair (CodInsumo, CodPlantilla): a stored row gets its Activo
        /// overwritten and a missing pair is added. One SaveChanges inside one transaction stores
        /// every item or none. Example: input (A,P1,true),(A,P2,false) with only (A,P1) stored
        /// updates P1's Activo and inserts P2. Returns true on success; failures are rethrown with
        /// the same message and the original as inner exception.
        /// </summary>
        public bool InsertarPlanillaStock(List<PlantillaInsumoLista> pPlantillaStock)
        {
            using(EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                using (var transaccion = contexto.Database.BeginTransaction())
                {
                    try
                    {
                        foreach (var item in pPlantillaStock)
                        {
                            // This lookup queries the database, which does not yet hold rows added
                            // earlier in this loop, so a pair repeated in the input is not found
                            // the second time and leads to a second Add.
                            var registro = contexto.PlantillaStock.FirstOrDefault(x => x.CodInsumo== item.CodInsumo && x.CodPlantilla == item.CodPlantilla);
                            if (registro != null)
                            {
                                registro.Activo = item.Activo;
                                // The key fields are reassigned with the values they were just
                                // matched on, so only Activo actually changes.
                                registro.CodInsumo = item.CodInsumo;
                                registro.CodPlantilla = item.CodPlantilla;
                            }
                            else
                            {
                                contexto.PlantillaStock.Add(new Poco.Entity_Manager.PlantillaStock()
                                {
                                    Activo = item.Activo,
                                    CodInsumo = item.CodInsumo,
                                    CodPlantilla = item.CodPlantilla,
                                });
                            }
                        }
                        contexto.SaveChanges();
                        // Commit runs only after SaveChanges succeeds; an empty input list saves
                        // nothing, still commits and returns true.
                        transaccion.Commit();
                        return true;
                    }
                    catch (Exception ex)
                    {

                        var vMensaje = ex.Message;
                        transaccion.Rollback();
                        transaccion.Dispose();
                        throw new Exception(ex.Message, ex);
                        
                    }
                }
            }
        }
    }
}
