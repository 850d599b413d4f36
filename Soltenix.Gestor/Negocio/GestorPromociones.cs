/*
 * Turns every row of the Promociones table into a PromocionesLista entry. Each entry has a fixed
 * parent code of '0', and its description starts with the promotion id.
 */
using System.Collections.Generic;
using System.Linq;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using Soltenix.Gestor.Interfaces;

namespace Soltenix.Gestor.Negocio
{
    public class GestorPromociones : IGestorPromociones
    {
        public List<PromocionesLista> ObtenerListaPromociones(EVNETECEntities contexto)
        {
            List<PromocionesLista> lista = new List<PromocionesLista>();
            List<Soltenix.Poco.Entity_Manager.Promociones> elementos = contexto.Promociones.ToList();

            foreach (var item in elementos)
            {
                // IdPromo 7 with the name 'Verano ' gives CodPromocion '7' and Descripcion '7
                // Verano'. A null name would make Trim throw.
                lista.Add(new PromocionesLista()
                {
                    CodDescuentoPadre = "0",
                    CodPromocion = item.IdPromo.ToString().Trim(),
                    Descripcion = item.IdPromo + " " + item.NombrePromo.Trim(),
                    Monto = item.Monto
                   

                });
            }
            return lista;
        }
    }
}
