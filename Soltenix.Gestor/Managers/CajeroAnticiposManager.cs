/*
 * Wraps the recording and lookup of a cashier's advances. Each public method opens its own
 * EVNETECEntities context from the connection string read once in the constructor, passes it to a
 * gestor or adds the entity itself, and disposes it when the method returns. Failures are handled
 * differently per method: the date lookup returns null, the two amount lookups rethrow, and the
 * insert rolls back and returns the exception message.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using System;
using System.Data;

namespace Soltenix.Gestor.Managers
{


    public class CajeroAnticiposManager
    {
        /// <summary>
        /// Created once in the constructor and reused by every call; it gets a fresh context as an
        /// argument each time, so it holds no connection between calls.
        /// </summary>
        private IGestorCajeroAnticipos _GestorCajeroAnticipos;
        private IGestorCajero _GestorCajero;
        /// <summary>
        /// Read once at construction; each method builds a new context from it, so no context
        /// outlives a single call.
        /// </summary>
        private string _CadenaConexion;

        public CajeroAnticiposManager()
        {
            _GestorCajeroAnticipos = new GestorCajeroAnticipos();
            _GestorCajero = new GestorCajero();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }

        /// <summary>
        /// Returns the gestor's DataTable for the user and branch, or null if the query throws, so
        /// callers must test for null before reading rows.
        /// </summary>
        public DataTable ObtenerFechaAnticiposCajero(string pCodUsuario,string pCodSucursal)
        {
            using (var dbContext = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var consulta = _GestorCajeroAnticipos.ObtenerFechaAnticiposCajero(pCodUsuario, pCodSucursal, dbContext);
                    return consulta;
                }
                catch (Exception ex)
                {
                    var m = ex.Message;
                    return null;
                }
            }
        }

        /// <summary>
        /// Rethrows on any failure, so a failed query is never mistaken for a cashier who sold
        /// nothing.
        /// </summary>
        public decimal MontoVendidoCajero(int pNroHabilitacionCajero,decimal pCotizacionDolar)
        {
            using (var dbContext = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var consulta = _GestorCajeroAnticipos.MontoVendidoCajero(pNroHabilitacionCajero, pCotizacionDolar, dbContext);
                    return consulta;
                }
                catch (Exception ex)
                {
                    var m = ex.Message;
                    throw;
                }
            }
        }

        /// <summary>
        /// Delegates to the cashier gestor, not the advances gestor; on failure it rethrows, so a
        /// failed query is never taken as having no advances.
        /// </summary>
        public decimal ObtenerMontoAnticiposDeCajero(int pNroHabilitacionCajero,string pCodSucursal,bool pBs)
        {
            using (var dbContext = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var consulta = _GestorCajero.ObtenerMontoAnticiposDeCajero(pNroHabilitacionCajero, pCodSucursal, pBs, dbContext);
                    return consulta;
                }
                catch (Exception ex)
                {
                    var m = ex.Message;
                    throw;
                }
            }
        }

        /// <summary>
        /// Stores one CajerosAnticipos row and reports the outcome as text: "OK" after commit,
        /// otherwise the exception message after rollback. Callers must compare with "OK", since
        /// any other string, such as a constraint violation message, means nothing was saved.
        /// </summary>
        public string InsertUodateCajerosAnticipos(int pNroHabilitacionCajero,decimal pMontoBs,decimal pMontoUs,string pCodSucursal,DateTime pFecha)
        {
            using (var dbContext = new EVNETECEntities(_CadenaConexion))
            using (var dbCxtTransaction = dbContext.Database.BeginTransaction())
            {
                try
                {
                    var anticipo = new CajerosAnticipos
                    {
                        NroHabilitacionCajero = pNroHabilitacionCajero,
                        AnticipoBs = pMontoBs,
                        AnticipoUs = pMontoUs,
                        CodSucursal = pCodSucursal,
                        FechaHora = pFecha
                    };
                    dbContext.CajerosAnticipos.Add(anticipo);

                    // If SaveChanges throws, Commit is skipped and the catch rolls the transaction
                    // back, so a failed insert leaves no row behind.
                    dbContext.SaveChanges();
                    dbCxtTransaction.Commit();
                    return "OK";
                }
                catch (Exception ex)
                {
                    var m = ex.Message;
                    dbCxtTransaction.Rollback();
                    return m;  
                }
            }
        }

    }
}
