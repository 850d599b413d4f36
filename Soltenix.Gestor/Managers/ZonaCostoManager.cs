/*
 * Maintains delivery zones, each zone's shipping cost per branch, and delivery addresses, and
 * reads them back through the IGestorZonas implementation. The write methods open their own
 * EVNETECEntities context and transaction, insert or update rows, and return the affected code, or
 * 0 or -1 on failure. New zone codes and address ids are not identity values: each is the current
 * maximum plus one, read with raw SQL inside the same transaction, and the registration time comes
 * from the database server's clock. Two methods take a context from the caller and do no disposal
 * or error handling; the rest build and dispose their own.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Poco.Modelos.Configuracion;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Soltenix.Gestor.Managers
{
    public class ZonaCostoManager
    {
        private readonly IGestorSucursal _GestorSucursal;
        private readonly IGestorZonas _GestorZonas;
        private readonly IGestorConfig _GestorConfig;
        /// <summary>
        /// Read once in the constructor; each self-contained method opens and disposes its own
        /// context with it.
        /// </summary>
        private readonly string _CadenaConexion;

        public ZonaCostoManager()
        {
            _GestorSucursal = new GestorSucursal();
            _GestorZonas = new GestorZonas();
            _GestorConfig = new GestorConfig();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        /// <summary>
        /// Runs on the caller's context, so the caller owns its lifetime and any exception reaches
        /// the caller. Returns every branch except the one coded "00", ordered by NombreSucursal.
        /// </summary>
        public List<Sucursales> ObtieneDatosSucursales(EVNETECEntities contexto)
        {
            return (from sucursal in contexto.Sucursales where sucursal.CodSucursal != "00" orderby sucursal.NombreSucursal select sucursal).ToList();
        }

        /// <summary>
        /// Also uses the caller's context and lets exceptions through, unlike the wrapped reads
        /// further down.
        /// </summary>
        public List<SucursalZonaLista> ObtieneSucursalZonas(string pCodSucursal, EVNETECEntities contexto)
        {
            return _GestorZonas.ObtieneSucursalZonas(pCodSucursal, contexto);
        }

        /// <summary>
        /// Returns the zone code that was updated or created, or 0 if anything throws; 0 never
        /// names a zone created here, because new codes start at 0 + 1 = 1.
        /// </summary>
        public int InsertaUpdateZona(string pDescripcion, int pCodZona, string pCodSucursal,
                                     bool pActivo, decimal pCostoDeEnvio)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                using (var dbContextTransaction = contexto.Database.BeginTransaction())
                {
                    try
                    {
                        int codZona = 0;

                        /* Actualiza Zona */
                        Zona zona = contexto.Zona.FirstOrDefault(x => x.CodZona.Equals(pCodZona) && x.CodSucursal.Equals(pCodSucursal) && pCodZona != 0);
                        // The pCodZona != 0 term makes the lookup match nothing for code 0, so 0
                        // always creates a zone. A nonzero code that is not found for this branch
                        // also creates a zone, with a newly computed code instead of pCodZona.
                        if (zona != null)
                        {
                            // CodZona is set to the value it was matched on, so the key stays the
                            // same; only the description and the active flag change.
                            zona.CodZona = pCodZona;
                            zona.Descripcion = pDescripcion;
                            zona.Activo = pActivo;
                            codZona = pCodZona;

                            /* Actualiza Zona Costo */
                            ZonaCosto zonaCosto = contexto.ZonaCosto.FirstOrDefault(x => x.CodSucursal == pCodSucursal && x.CodZona == pCodZona);
                            // Adds the cost row when the zone exists but has no cost for this
                            // branch yet.
                            if (zonaCosto != null)
                            {
                                zonaCosto.Costo = pCostoDeEnvio;
                            }
                            else
                            {
                                contexto.ZonaCosto.Add(new Poco.Entity_Manager.ZonaCosto()
                                {
                                    CodSucursal = pCodSucursal,
                                    CodZona = pCodZona,
                                    Costo = pCostoDeEnvio
                                });
                            }
                        }
                        else
                        {
                            // The registration time is taken from the server with getdate(), so
                            // the client's clock plays no part.
                            DateTime fecha = contexto.Database.SqlQuery<DateTime>("Select getdate()").First();

                            // The maximum is taken over the zones of all branches, so new codes do
                            // not repeat across branches. With existing codes 3 and 7 the new zone
                            // gets 8; an empty table gives isnull(...,0) + 1 = 1.
                            codZona = contexto.Database.SqlQuery<int>("Select isnull(Max(CodZOna), 0) from soltenix.Zona").First();
                            codZona++;

                            contexto.Zona.Add(new Zona
                            {
                                CodSucursal = pCodSucursal,
                                CodZona = codZona,
                                Descripcion = pDescripcion,
                                Activo = pActivo,
                                Revisado = false,
                                FechaHoraRegistro = fecha
                            });

                            // A new zone gets its cost row in the same SaveChanges, so each zone
                            // created here has a ZonaCosto row for its branch.
                            contexto.ZonaCosto.Add(new Poco.Entity_Manager.ZonaCosto()
                            {
                                CodSucursal = pCodSucursal,
                                CodZona = codZona,
                                Costo = pCostoDeEnvio
                            });
                        }

                        contexto.SaveChanges();
                        dbContextTransaction.Commit();
                        return codZona;

                    }
                    catch (Exception exc)
                    {
                        var mensaje = exc.Message;
                        dbContextTransaction.Rollback();
                        // After the rollback neither the zone nor its cost persists; the message
                        // is not passed on and 0 is returned.
                        return 0;
                    }
                }
            }
        }

        /// <summary>
        /// Inserts or updates only the cost row for the branch and zone pair, without checking that
        /// the Zona row exists. Returns pCodZona on success and -1 on failure, unlike the 0
        /// returned by InsertaUpdateZona.
        /// </summary>
        public int InsertaUpdateZonaCosto(int pCodZona, string pCodSucursal, decimal pCostoDeEnvio)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                using (var dbContextTransaction = contexto.Database.BeginTransaction())
                {
                    try
                    {
                        /* Actualiza Zona Costo */
                        Poco.Entity_Manager.ZonaCosto zonaCosto = contexto.ZonaCosto.FirstOrDefault(x => x.CodSucursal == pCodSucursal && x.CodZona == pCodZona);

                        if (zonaCosto != null)
                        {
                            zonaCosto.Costo = pCostoDeEnvio;
                        }
                        else
                        {
                            contexto.ZonaCosto.Add(new Poco.Entity_Manager.ZonaCosto()
                            {
                                CodSucursal = pCodSucursal,
                                CodZona = pCodZona,
                                Costo = pCostoDeEnvio
                            });
                        }

                        contexto.SaveChanges();
                        dbContextTransaction.Commit();
                        return pCodZona;

                    }
                    catch (Exception exc)
                    {
                        var mensaje = exc.Message;
                        dbContextTransaction.Rollback();
                        return -1;
                    }
                }
            }
        }

        /// <summary>
        /// Creates or updates a delivery address and returns its DireccionDeliveryId, or 0 on
        /// failure.
        /// </summary>
        public int InsertUpdateDirecciones(string pCodSucursal, string pDescripcion, bool pActivo,
                                            int pCodZona, int pDireccionId, string pCodDelivery, string pReferencia)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                using (var dbContextTransaction = contexto.Database.BeginTransaction())
                {
                    try
                    {
                        int id = 0;
                        int direccionId = 0;

                        // A pDireccionId of 0 or less never matches, so it always inserts; an
                        // existing id is looked up within pCodDelivery only.
                        var direcciones = contexto.Direcciones.FirstOrDefault(d => d.DireccionDeliveryId == pDireccionId && d.CodDelivery == pCodDelivery && pDireccionId > 0);
                        if (direcciones == null)
                        {
                            DateTime fechaRegistro = contexto.Database.SqlQuery<DateTime>("Select getdate()").First();

                            // Ids are numbered separately for each CodDelivery: if that delivery's
                            // highest id is 4 the new address gets 5, and a delivery with none
                            // gets 0 + 1 = 1. SqlQuery sends the {0} placeholder as a SQL
                            // parameter.
                            direccionId = contexto.Database.SqlQuery<int>("Select isnull(max(DireccionDeliveryId),0) from soltenix.Direcciones where CodDelivery = {0}", pCodDelivery).First();

                            Direcciones dir = new Direcciones
                            {
                                DireccionDeliveryId = direccionId + 1,
                                Activo = pActivo,
                                CodZona = pCodZona,
                                Descripcion = pDescripcion,
                                Revisado = false,
                                FechaHoraRegistro = fechaRegistro,
                                CodDelivery = pCodDelivery,
                                CodSucursal = pCodSucursal,
                                Referencia = pReferencia
                            };

                            contexto.Direcciones.Add(dir);
                            // The id was assigned explicitly above, so it can be read before
                            // SaveChanges runs.
                            id = dir.DireccionDeliveryId;
                        }
                        else
                        {

                            // An update keeps CodDelivery, CodSucursal and the registration
                            // fields; only the description, zone, active flag and reference
                            // change.
                            direcciones.Descripcion = pDescripcion;
                            direcciones.CodZona = pCodZona;
                            direcciones.Activo = pActivo;
                            direcciones.Referencia = pReferencia;
                            id = pDireccionId;
                        }

                        contexto.SaveChanges();
                        dbContextTransaction.Commit();
                        return id;
                    }
                    catch (Exception exc)
                    {
                        string mensaje = exc.Message;
                        dbContextTransaction.Rollback();
                        dbContextTransaction.Dispose();
                        // After the rollback the address is neither added nor changed, and 0 is
                        // returned without the message.
                        return 0;
                    }
                }

            }
        }

        public DataTable ObtenerZonas(string pCodSucursal)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // The read wrappers from here on each open a context, call the gestor and
                    // return null if it throws.
                    DataTable dtZonas = _GestorZonas.ObtenerZonas(pCodSucursal, contexto);
                    return dtZonas;
                }
                catch (Exception exc)
                {
                    var s = exc.Message;
                    return null;
                }
            }
        }

        public DataTable ObtenerZonasPorNombre(string pCodSucursal, string pDescripcion)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // pDescripcion is passed unchanged to the gestor with the branch code.
                    DataTable dtZonas = _GestorZonas.ObtenerZonasPorNombre(pCodSucursal, pDescripcion, contexto);
                    return dtZonas;
                }
                catch (Exception exc)
                {
                    var s = exc.Message;
                    return null;
                }
            }
        }

        public DataTable ObtenerDirecciones(string pCodSucursal, string pCodDelivery)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // The address list is requested by branch and delivery code together, matching
                    // how InsertUpdateDirecciones numbers ids per delivery.
                    DataTable dtDirecciones = _GestorZonas.ObtenerDirecciones(pCodSucursal, pCodDelivery, contexto);
                    return dtDirecciones;
                }
                catch (Exception exc)
                {
                    var s = exc.Message;
                    return null;
                }
            }
        }

        public ZonasDto ObtenerZonaPorId(int pCodZona)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Takes no branch code; zone codes created by InsertaUpdateZona come from the
                    // maximum over all branches.
                    ZonasDto zonas = _GestorZonas.ObtenerZonaPorId(pCodZona, contexto);
                    return zonas;
                }
                catch (Exception exc)
                {
                    var s = exc.Message;
                    return null;
                }
            }
        }

        public ZonaCosto ObtenerZonaCostoPorId(string pCodSucursal, int pCodZona)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Cost rows are keyed by branch and zone together, so both values are needed,
                    // as in InsertaUpdateZonaCosto.
                    ZonaCosto zonas = _GestorZonas.ObtenerZonaCostoPorId(pCodSucursal, pCodZona, contexto);
                    return zonas;
                }
                catch (Exception exc)
                {
                    var s = exc.Message;
                    return null;
                }
            }
        }
    }
}
