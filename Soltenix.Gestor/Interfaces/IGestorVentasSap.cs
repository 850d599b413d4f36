/*
 * Declares the SAP interface queries in two parallel sets, Central and non-Central. Each set fills
 * and returns interface rows for a date, checks them, reads the current rows, and lists record
 * keys to delete. Dates are passed as strings, so their format is fixed by the implementation.
 */
using System;
using System.Collections.Generic;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;

namespace Soltenix.Gestor.Interfaces
{
    public interface IGestorVentasSap
    {
        /// <summary>
        /// The Llena methods take a date and fill the interface before returning rows, while
        /// ObtieneSapInterfaz takes only the context and reads what is already there.
        /// </summary>
        List<SapInterfazDto> LlenaObtieneSapInterfazCentral(string pFecha, EVNETECEntities contexto);

        /// <summary>
        /// Returns the check rows together with a string in one Tuple, read through Item1 and
        /// Item2.
        /// </summary>
        Tuple<List<SapInterfazChekDto>, string> ObtieneSapInterfazChek(string pFecha, EVNETECEntities contexto);

        List<SapInterfazDto> ObtieneSapInterfaz(EVNETECEntities contexto);

        List<RecordKeyEliminarDto> ObtieneRecordKeyEliminar(string pFecha, EVNETECEntities contexto);

        List<SapInterfazDto> LlenaObtieneSapInterfaz(string pFecha, EVNETECEntities contexto);

        Tuple<List<SapInterfazChekDto>, string> ObtieneSapInterfazChekCentral(string pFecha, EVNETECEntities contexto);

        List<SapInterfazDto> ObtieneSapInterfazCentral(EVNETECEntities contexto);

        List<RecordKeyEliminarDto> ObtieneRecordKeyEliminarCentral(string pFecha, EVNETECEntities contexto);
    }
}
