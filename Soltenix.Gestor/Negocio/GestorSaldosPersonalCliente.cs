/*
 * Builds balance summaries for active staff and for active clients, each optionally narrowed to a
 * single code. Both queries project the same shape (code, full name, credit, consumption and
 * balance) and then convert the anonymous projection to a DTO list through a shared utility.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Soltenix.Gestor.Negocio
{
    public class GestorSaldosPersonalCliente : IGestorSaldosPersonalCliente
    {
        public List<PersonalParaSaldosDto> ObtenerPersonalParaSaldos(string pCodigo,EVNETECEntities contexto)
        {
            // An empty pCodigo matches every active person, and any other value matches only that
            // CodUsuario. Consumo is credit minus remaining balance: Credito 500 and Saldo 120
            // give 380.
            var resultado = from p in contexto.Personal
                             where (p.CodUsuario == pCodigo || pCodigo == "") && p.Activo == true
                             select new
                             {
                                 p.CodUsuario,
                                 Nombre = p.Nombre.Trim() + " " + p.Paterno.Trim() + " " + p.Materno.Trim(),
                                 Credito = p.Credito,
                                 Consumo = p.Credito - p.Saldo,
                                 Saldo = p.Saldo
                             };

            return UtilFunciones.TransformarIQueryableADto<PersonalParaSaldosDto>(resultado).ToList();
        }

        public List<ClienteParaSaldosDto> ObtenerClienteParaSaldos(string pCodigo, EVNETECEntities contexto)
        {
            // Filtering matches the staff query but uses Estado as the active flag, and client
            // code 0001 is always left out.
            var resultado = from p in contexto.ClientesCuentasPorCobrar
                             where (p.CodCliente == pCodigo || pCodigo == "") && p.CodCliente != "0001" && p.CodCliente != "0001" && p.Estado == true
                             select new
                             {
                                 CodUsuario = p.CodCliente,
                                 Nombre = p.Nombres.Trim() + " " + p.Paterno.Trim() + " " + p.Materno.Trim(),
                                 p.Credito,
                                 Consumo = p.Credito - p.Saldo,
                                 p.Saldo
                             };

            return UtilFunciones.TransformarIQueryableADto<ClienteParaSaldosDto>(resultado).ToList();
        }
    }
}
