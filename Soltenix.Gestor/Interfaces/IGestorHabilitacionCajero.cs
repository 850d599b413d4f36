using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Data;

namespace Soltenix.Gestor.Interfaces
{
    /// <summary>
    /// Cashier enablement.
    /// </summary>
    public interface IGestorHabilitacionCajero
    {
        DataTable ObtenerCajerosHabilitados(EVNETECEntities contexto);
        /// <summary>
        /// A separate query is kept for central cashiers.
        /// </summary>
        DataTable ObtenerCajerosHabilitadosCentral(EVNETECEntities contexto);
        /// <summary>
        /// The personnel list is passed in by the caller, so the result depends on what that list
        /// holds.
        /// </summary>
        DataTable ObtieneDatosPersonalDeSucursal(List<PersonalDto> pPersonalDto, string pCodSucursal, string pTexto, EVNETECEntities contexto);
        /// <summary>
        /// Returns a byte, so it can carry more than two states.
        /// </summary>
        byte VerificaCajeroHabilitado(string pCodUsuarioCajero, string pCodSucursal, EVNETECEntities contexto);
        DataTable ObtenerCajerosDesHabilitados(EVNETECEntities contexto);
        /// <summary>
        /// Cajeros abiertos de la sucursal hasta el dia pFecha, con la fecha del ultimo conteo de
        /// plantillas confirmado (FechaConteo); pOpciones 1: para registrar salidas de almacen.
        /// </summary>
        DataTable ObtenerCajerosPedidosSalidasIngresos(string pCodSucursal, DateTime pFecha, int pOpciones, EVNETECEntities contexto);
    }
}
