/*
 * Looks up a document-number counter by its variable name, ignoring case and trailing whitespace,
 * and returns the tracked entity with Actual raised by one without saving it.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using System;
using System.Linq;

namespace Soltenix.Gestor.Negocio
{
    public class GestorNumeroDocumento : IGestorNumeroDocumento
    {
        public NumeroDocumento ObtenerNumeroDocumentoActualMasUno(string pVariable, EVNETECEntities contexto)
        {
            var variable = contexto.NumeroDocumento.Where(n => n.Variable.ToUpper().TrimEnd(new char[] { }) == pVariable.ToUpper().TrimEnd(new char[] { })).FirstOrDefault();
            variable.Actual = variable.Actual + 1;

            return variable;
        }
    }
}
