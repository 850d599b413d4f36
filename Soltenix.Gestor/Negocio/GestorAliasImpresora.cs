/*
 * Maps every row of the Impresoras set into a flat alias list, reading through a context that the
 * caller supplies and owns.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Soltenix.Gestor.Negocio
{
    public class GestorAliasImpresora : IGestorAliasImpresora
    {
        public List<AliasImpresoraLista> ObtenerListaAliasImpresora(EVNETECEntities contexto)
        {
            List<AliasImpresoraLista> datos = new List<AliasImpresoraLista>();
            foreach (var item in contexto.Impresoras.ToList())
            {
                // Each item gets the parent code "0", so all aliases share one parent value, and
                // the printer code is trimmed text.
                datos.Add(new AliasImpresoraLista { CodImpresoraPadre = "0", CodImpresora = item.CodImpresora.ToString().Trim(), Alias = item.Alias });
            }

            return datos;
        }
    }
}
