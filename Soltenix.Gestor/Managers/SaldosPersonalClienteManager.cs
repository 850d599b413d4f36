/*
 * Reads staff and client balance lists through the gestor and writes edited balances back. Reads
 * open a fresh context, delegate to the gestor and return null if anything throws, so a failure
 * shows up only as a null result. Each write runs inside one database transaction per call. Every
 * matching row's Saldo is set and the changes are saved once. The call returns "OK" on commit, or
 * the exception message after rollback.
 */
using System;
using System.Collections.Generic;
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System.Data.Entity;
using System.Linq;

namespace Soltenix.Gestor.Managers
{
    public class SaldosPersonalClienteManager
    {
        private readonly IGestorSaldosPersonalCliente _GestorSaldosPersonalCliente;
        private readonly string _CadenaConexion;

        public SaldosPersonalClienteManager()
        {
            _GestorSaldosPersonalCliente = new GestorSaldosPersonalCliente();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }


        public List<PersonalParaSaldosDto> ObtenerPersonalParaSaldos(string pCodigo)
        {
            using (var lContext = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    //Se realiza la consulta
                    var lLista = _GestorSaldosPersonalCliente.ObtenerPersonalParaSaldos(pCodigo, lContext);

                    return lLista;

                }
                catch (Exception ex)
                {
                    string mensaje = ex.Message;
                    return null;
                }
                //De lo contrario retorna nulo
            }
        }

        public List<ClienteParaSaldosDto> ObtenerClienteParaSaldos(string pCodigo)
        {
            using (var lContext = new EVNETECEntities(_CadenaConexion))
            {
                try
                {

                    //Se realiza la consulta
                    var lLista = _GestorSaldosPersonalCliente.ObtenerClienteParaSaldos(pCodigo, lContext);

                    return lLista;

                }
                catch (Exception ex)
                {
                    string mensaje = ex.Message;
                    return null;
                }
                //De lo contrario retorna nulo
            }
        }

        /// <summary>
        /// All or nothing: if any code in the list has no Personal row, First throws, the
        /// transaction rolls back and no balance changes. An empty list saves nothing and still
        /// returns "OK".
        /// </summary>
        public string ActualizaSaldosPersonal(List<PersonalParaSaldosDto> pPersonalParaSaldosDtos)
        {
            using (var lContext = new EVNETECEntities(_CadenaConexion))
            {
                using (var transaction = lContext.Database.BeginTransaction())
                {
                    try
                    {
                        foreach (PersonalParaSaldosDto item in pPersonalParaSaldosDtos)
                        {
                            // If the same CodUsuario appears twice, both items reach the same
                            // tracked entity, so the later Saldo is the one saved.
                            var modificado = lContext.Personal.Where(
                                p => p.CodUsuario == item.CodUsuario).First();
                            modificado.Saldo = item.Saldo;

                        }
                       
                        // A single SaveChanges after the loop sends the whole batch together
                        // inside the open transaction.
                        lContext.SaveChanges();
                        transaction.Commit();

                        return "OK";
                        
                    }
                    catch (Exception ex)
                    {
                        string mensaje = ex.Message;
                        transaction.Rollback();
                        // The return string doubles as status: it is either "OK" or the error
                        // text, so callers must compare it against "OK".
                        return mensaje;
                    }
                }
            }
        }

        public string ActualizaSaldosCliente(List<ClienteParaSaldosDto> pClienteParaSaldosDtos)
        {
            using (var lContext = new EVNETECEntities(_CadenaConexion))
            {
                using (var transaction = lContext.Database.BeginTransaction())
                {
                    try
                    {
                        foreach (ClienteParaSaldosDto item in pClienteParaSaldosDtos)
                        {
                            // Client rows are matched on CodCliente, using the DTO's CodUsuario
                            // field as the client code.
                            var modificado = lContext.ClientesCuentasPorCobrar.Where(
                                p => p.CodCliente == item.CodUsuario).First();
                            modificado.Saldo = item.Saldo;

                        }

                        lContext.SaveChanges();
                        transaction.Commit();

                        // Same rule as the staff update: one missing client code rolls back every
                        // change in the list.
                        return "OK";

                    }
                    catch (Exception ex)
                    {
                        string mensaje = ex.Message;
                        transaction.Rollback();
                        return mensaje;
                    }
                }
            }
        }
    }
}
