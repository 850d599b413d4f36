/*
 * Manages cashier enablements (Cajeros rows): it lists enabled, central and disabled cashiers and
 * branch personnel, checks whether a cashier is enabled, creates the day's enablement, disables
 * it, and changes its shift or sale point. Each public method opens its own EVNETECEntities
 * context from the connection string read once in the constructor, so no context or tracked entity
 * is shared between calls. The read methods pass that context to the IGestorHabilitacionCajero
 * implementation and turn any exception into null, or into 1 for the check. The write methods run
 * inside one database transaction and report failure through their return value instead of
 * throwing.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Soltenix.Gestor.Managers
{
    public class HabilitacionCajeroManager
    {
        /// <summary>
        /// Read once in the constructor from ConexionBDCOI; every method builds a fresh context
        /// from it and disposes that context before returning.
        /// </summary>
        private readonly string _CadenaConexion;

        /// <summary>
        /// The gestor objects are created in the constructor, and every call passes them the
        /// calling method's own context.
        /// </summary>
        private IGestorHabilitacionCajero _GestorHabilitacionCajero;
        private IGestorPuntoVenta _GestorPuntoVenta;
        private IGestorNumeroDocumento _GestorNumeroDocumento;


        /// <summary>
        /// The concrete gestor classes are created directly, and no constructor accepts other
        /// implementations.
        /// </summary>
        public HabilitacionCajeroManager()
        {
            _GestorHabilitacionCajero = new GestorHabilitacionCajero();
            _GestorNumeroDocumento = new GestorNumeroDocumento();
            _GestorPuntoVenta = new GestorPuntoVenta();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        public DataTable ObtenerCajerosHabilitados()
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // The DataTable is returned after the context is disposed; it holds its rows
                    // in memory, so the caller needs no open connection.
                    DataTable dtCajerosHabilitados = _GestorHabilitacionCajero.ObtenerCajerosHabilitados(contexto);
                    return dtCajerosHabilitados;
                }
                catch (Exception exc)
                {
                    // The exception message goes into a local and is not used, so callers see only
                    // a null table; the read methods below follow the same pattern.
                    string s = exc.Message;
                    return null;
                }
            }
        }

        public DataTable ObtenerCajerosHabilitadosCentral()
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // Same flow as ObtenerCajerosHabilitados, using the gestor's Central query.
                    DataTable dtCajerosHabilitados = _GestorHabilitacionCajero.ObtenerCajerosHabilitadosCentral(contexto);
                    return dtCajerosHabilitados;
                }
                catch (Exception exc)
                {
                    string s = exc.Message;
                    return null;
                }
            }
        }

        public DataTable ObtenerCajerosDesHabilitados()
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    DataTable dtCajerosHabilitados = _GestorHabilitacionCajero.ObtenerCajerosDesHabilitados(contexto);
                    return dtCajerosHabilitados;
                }
                catch (Exception exc)
                {
                    string s = exc.Message;
                    return null;
                }
            }
        }

        public DataTable ObtieneDatosPersonalDeSucursal(List<PersonalDto> pPersonalDto, string pCodSucursal, string pTexto)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // The personnel list, branch code and text go unchanged to the gestor,
                    // together with this method's context.
                    DataTable dtPersonalDeSucursal = _GestorHabilitacionCajero.ObtieneDatosPersonalDeSucursal(pPersonalDto, pCodSucursal, pTexto, contexto);
                    return dtPersonalDeSucursal;
                }
                catch (Exception exc)
                {
                    string s = exc.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Cajeros abiertos de la sucursal y fecha del ultimo conteo confirmado (ver el gestor);
        /// null si la consulta falla.
        /// </summary>
        public DataTable ObtenerCajerosPedidosSalidasIngresos(string pCodSucursal, DateTime pFecha, int pOpciones)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // pOpciones is passed unchanged to the gestor; this method does not read it.
                    DataTable dtCajeros = _GestorHabilitacionCajero.ObtenerCajerosPedidosSalidasIngresos(pCodSucursal, pFecha, pOpciones, contexto);
                    return dtCajeros;
                }
                catch (Exception exc)
                {
                    string s = exc.Message;
                    return null;
                }
            }
        }

        public byte VerificaCajeroHabilitado(string pCodUsuarioCajero, string pCodSucursal)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // The gestor's byte is returned as it is.
                    byte valor = _GestorHabilitacionCajero.VerificaCajeroHabilitado(pCodUsuarioCajero, pCodSucursal, contexto);
                    return valor;
                }
                catch (Exception exc)
                {
                    string s = exc.Message;
                    // When the query throws, 1 is returned, so a caller cannot tell a failure from
                    // a gestor result of 1.
                    return 1;
                }
            }
        }

        public bool InsertUpdateCajeros(Cajeros pCajero)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                // The counter read, both day checks and the insert share one transaction, so a
                // failure at any step also undoes the COMANDA reset.
                using (var dbContextTransaction = contexto.Database.BeginTransaction())
                {
                    try
                    {
                        // Fetched before the checks so that a new row can take its Actual value;
                        // the result is used only when a row is inserted.
                        NumeroDocumento numeroDocumento = _GestorNumeroDocumento.ObtenerNumeroDocumentoActualMasUno("HABILITACION CAJERO", contexto);

                        // Finds an active enablement of the same cashier on the calendar day of
                        // pCajero.FechaHora. Year, month and day are compared separately, so the
                        // time is ignored: rows at 08:15 and 19:40 on the same date match.
                        var nroHabilitacionCaj = (from c in contexto.Cajeros where c.FechaHora.Year == pCajero.FechaHora.Year
                                                  && c.FechaHora.Month == pCajero.FechaHora.Month && c.FechaHora.Day == pCajero.FechaHora.Day
                                                  && c.CodUsuarioCajero == pCajero.CodUsuarioCajero && c.Activo == true
                                                  select new { HabilitacionCajero = c.NroHabilitacionCajero }

                                                ).FirstOrDefault();

                        // Finds any enablement on that day, active or not and for any cashier;
                        // null means pCajero would be the day's first.
                        var codUsuario = (from c in contexto.Cajeros where c.FechaHora.Year == pCajero.FechaHora.Year
                                          && c.FechaHora.Month == pCajero.FechaHora.Month && c.FechaHora.Day == pCajero.FechaHora.Day
                                          select new { codUsuarioCajero = c.CodUsuarioCajero, NroHabilitacionCajero = c.NroHabilitacionCajero }

                                          ).FirstOrDefault();

                        // On the first enablement of the day the COMANDA counter is set back to 0;
                        // the change is written by the SaveChanges below.
                        if (codUsuario == null)
                        {
                            NumeroDocumento nroDoc = contexto.NumeroDocumento.Where(n => n.Variable == "COMANDA").FirstOrDefault();
                            nroDoc.Actual = 0;
                        }

                        // If the cashier already has an active enablement that day, nothing is
                        // added and true is still returned, so repeated calls add no second row.
                        if (nroHabilitacionCaj == null)
                        {
                            pCajero.NroHabilitacionCajero = numeroDocumento.Actual;
                            contexto.Cajeros.Add(pCajero);
                        }

                        // Writes the counter reset and the new row together; when neither
                        // happened, the commit still runs and true is returned.
                        contexto.SaveChanges();
                        dbContextTransaction.Commit();
                        return true;

                    }
                    catch (Exception exc)
                    {
                        string s = exc.Message;
                        // Rolls back both the reset and the insert; the caller only receives
                        // false.
                        dbContextTransaction.Rollback();
                        dbContextTransaction.Dispose();
                        return false;
                    }
                }
            }
        }

        public string DeshabilitaCajero(string pCodUsuarioCajero, string pCodUsuario)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                using (var dbContextTransaction = contexto.Database.BeginTransaction())
                {
                    try
                    {
                        NumeroDocumento numeroDocumento = _GestorNumeroDocumento.ObtenerNumeroDocumentoActualMasUno("HABILITACION CAJERO", contexto);

                        // Takes the first active, not closed enablement of the cashier, whatever
                        // its branch or date. With none found, nothing changes and "OK" is still
                        // returned.
                        Cajeros cajero = (from c in contexto.Cajeros where c.CodUsuarioCajero == pCodUsuarioCajero
                                          && c.Activo == true && c.Cerrado == false
                                          select c).FirstOrDefault();


                        if (cajero != null)
                        {
                            // A non-empty pCodUsuario marks the row closed as well as inactive; an
                            // empty one only deactivates it and writes that empty string into
                            // CodUsuario.
                            if (pCodUsuario != string.Empty)
                            {
                                cajero.Activo = false;
                                cajero.Cerrado = true;
                            }
                            else
                            {
                                cajero.Activo = false;
                                cajero.CodUsuario = pCodUsuario;
                            }

                        }

                        contexto.SaveChanges();
                        dbContextTransaction.Commit();
                        // Success is the literal "OK"; any other return value is an exception
                        // message, so callers must compare against "OK".
                        return "OK";
                    }
                    catch (Exception exc)
                    {
                        var mensaje = exc.Message;
                        dbContextTransaction.Rollback();
                        dbContextTransaction.Dispose();
                        return mensaje;
                    }
                }
            }
        }

        /// <summary>
        /// An empty pPuntoDeVenta sets the shift to pTurno (true is the morning); any other value
        /// moves the enablement and its pending temporary invoices to that sale point, all in one
        /// transaction.
        /// </summary>
        public string CambiaTurnoCajero(int pNroHabilitacionCajero, string pPuntoDeVenta, string pCodSucursal, bool pTurno = false)
        {
            using (EVNETECEntities contexto = new EVNETECEntities(_CadenaConexion))
            {
                using (var dbContextTransaction = contexto.Database.BeginTransaction())
                {
                    try
                    {
                        // Matched by enablement number and branch together; if no row matches,
                        // nothing changes and "OK" is returned.
                        Cajeros cajero = (from cajeros in contexto.Cajeros
                                          where cajeros.NroHabilitacionCajero == pNroHabilitacionCajero &&
                                          cajeros.CodSucursal == pCodSucursal
                                          select cajeros).FirstOrDefault();

                        if (cajero != null)
                        {
                            if (pPuntoDeVenta == string.Empty)
                                cajero.Turno = pTurno;
                            else
                            {
                                cajero.CodPuntoDeVenta = pPuntoDeVenta;

                                // Every temporary invoice with this enablement number is moved as
                                // well, whatever its branch, so invoices and enablement end on the
                                // same sale point in one commit.
                                var facturaTemp = contexto.FacturTemp.Where(f => f.NroHabilitacionCajero == pNroHabilitacionCajero).ToList();
                                if (facturaTemp.Count > 0)
                                {
                                    foreach (var factura in facturaTemp)
                                    {
                                        factura.CodPuntoDeVenta = pPuntoDeVenta;
                                    }
                                }
                            }
                        }

                        contexto.SaveChanges();
                        dbContextTransaction.Commit();
                        return "OK";
                    }
                    catch (Exception exc)
                    {
                        var mensaje = exc.Message;
                        // A rollback undoes both the enablement change and the invoice moves, and
                        // the message is returned in place of "OK".
                        dbContextTransaction.Rollback();
                        dbContextTransaction.Dispose();
                        return mensaje;
                    }
                }
            }
        }
    }
}
