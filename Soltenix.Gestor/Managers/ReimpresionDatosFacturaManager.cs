/*
 * Lookups and a log for invoice reprints. BuscaFactura passes NIT, authorization number, invoice
 * number, business name and branch to the gestor. ObtieneDatosFactura and
 * ObtieneDatosFacturaDetalle each take an authorization number and invoice number and fetch their
 * own DTO list. InsertaHistorialReimpresionFactura writes one ReimpresionFacturas row. The three
 * reads share one pattern: a new EVNETECEntities context per call, the gestor runs the query, and
 * any exception gives null. The write runs inside a transaction and reports failure as a tuple
 * instead of null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Managers
{
    public class ReimpresionDatosFacturaManager
    {
        private IGestorReimpresionDatosFactura _GestorReimpresionDatosFactura;
        private string _CadenaConexion;

        public ReimpresionDatosFacturaManager() {
            _GestorReimpresionDatosFactura = new GestorReimpresionDatosFactura();
            // Read once here and used for every context this instance opens.
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        public List<BuscaFacturaDto> BuscaFactura(string pNit, string pNumAutorizacion, string pFactura, string pRazonSocial, string pCodSucursal)
        {
            using (var db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // All five filters go to the gestor as given, including null or empty strings.
                    // Any handling of blank filters happens there.
                    List<BuscaFacturaDto> Retorno = _GestorReimpresionDatosFactura.BuscaFactura(pNit,
                                                                                                pNumAutorizacion,
                                                                                                pFactura,
                                                                                                pRazonSocial,
                                                                                                pCodSucursal,
                                                                                                db);

                    return Retorno;
                }
                catch (Exception ex)
                {
                    var msj = ex.Message;

                    // Null means the lookup failed, not that nothing matched, so callers must test
                    // for it.
                    return null;
                }
            }
        }

        public List<FacturReimpresionDatosFacturaDto> ObtieneDatosFactura(string pNumAutorizacion, int pFactura)
        {
            using (var db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // pNumAutorizacion and pFactura together select the invoice. The header comes
                    // from this call and the lines from ObtieneDatosFacturaDetalle, in separate
                    // contexts, so the two are not read in one snapshot.
                    List<FacturReimpresionDatosFacturaDto> Retorno = _GestorReimpresionDatosFactura.ObtieneDatosFactura(pNumAutorizacion,
                                                                                                                        pFactura,
                                                                                                                        db);

                    return Retorno;
                }
                catch (Exception ex)
                {
                    var msj = ex.Message;

                    return null;
                }
            }
        }

        public List<FacturDetalleReimpresionDatosFacturaDto> ObtieneDatosFacturaDetalle(string pNumAutorizacion, int pFactura)
        {
            using (var db = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Same key as ObtieneDatosFactura, returning the detail DTO list.
                    List<FacturDetalleReimpresionDatosFacturaDto> Retorno = _GestorReimpresionDatosFactura.ObtieneDatosFacturaDetalle(pNumAutorizacion,
                                                                                                                        pFactura,
                                                                                                                        db);

                    return Retorno;
                }
                catch (Exception ex)
                {
                    var msj = ex.Message;

                    return null;
                }
            }
        }

        public Tuple<bool, string> InsertaHistorialReimpresionFactura(int pIdFactur, string pUsuario, string pSucursal, bool pFiscal)
        {
            using (var db = new EVNETECEntities(_CadenaConexion))
            {
                using (var transaction = db.Database.BeginTransaction())
                {
                    try
                    {
                        // The timestamp comes from the database server through getdate(), so
                        // reprints logged from different machines share one clock.
                        DateTime Fecha = db.Database.SqlQuery<DateTime>("Select getdate()").First();

                        // pSucursal, pUsuario and pFiscal are stored exactly as passed. No check
                        // is made here that pIdFactur exists.
                        ReimpresionFacturas objs = new ReimpresionFacturas
                        {
                            CodSucursal = pSucursal,
                            CodUsuario = pUsuario,
                            FechaHora = Fecha,
                            Fiscal = pFiscal,
                            IdFactur = pIdFactur
                        };

                        db.Set<ReimpresionFacturas>().Add(objs);
                        // SaveChanges sends the insert inside the open transaction. It becomes
                        // durable only at Commit, and if SaveChanges throws, Commit is skipped.
                        db.SaveChanges();
                        transaction.Commit();

                        return Tuple.Create(true, "");
                    }
                    catch (Exception ex)
                    {
                        var msj = ex.Message;
                        // Failure returns false with the exception message. The transaction is
                        // left uncommitted and is disposed by its using block. Success returns
                        // true with an empty string.
                        return Tuple.Create(false, msj);
                    }
                }
            }
        }

    }
}
