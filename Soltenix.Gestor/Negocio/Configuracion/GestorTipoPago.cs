/*
 * Supplies payment-type data from the context passed in. One method copies the TipoPagos entity
 * set into list items, two others run raw SQL into a row type the caller chooses, and one computes
 * the next identifier for a new payment type. No state is kept between calls.
 */
using Soltenix.Gestor.Interfaces.Configuracion;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos.Configuracion;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;

namespace Soltenix.Gestor.Negocio.Configuracion
{
    public class GestorTipoPago : IGestorTipoPago
    {
        /// <summary>
        /// Metodo que retorna lista de tipo de pago
        /// </summary>
        /// <returns></returns>
        public List<TipoPagoLista> ObtenerListaTipoPago(EVNETECEntities contexto)
        {
            List<TipoPagoLista> tipoPagoListas = new List<TipoPagoLista>();
            List<TipoPagos> list_dom = contexto.TipoPagos.ToList();

            foreach (TipoPagos item in list_dom)
            {
                tipoPagoListas.Add(new TipoPagoLista()
                {
                    TipoPagoId = item.TipoPagoId,
                    Nombre = item.Nombre,
                    PagoDiferido = item.PagoDiferido
                });
            }

            return tipoPagoListas;
        }

        /// <summary>
        /// The generic parameter hides the class of the same name, so the caller's type argument
        /// decides what each row is mapped to. CodTipoPagoPadre comes back as the text '0'.
        /// </summary>
        public List<TipoPagoLista> ObtenerListaTipoPagoTipado<TipoPagoLista>(EVNETECEntities contexto)
        {
            var result = contexto.Database.SqlQuery<TipoPagoLista>(@"SELECT '0' as CodTipoPagoPadre,  TipoPagoId, Nombre, PagoDiferido
                                            FROM SOLTENIX.TipoPagos").ToList();

            return result;
        }

        public List<TipoPagoDto> FistrarDatosTipoPago<TipoPagoDto>(string pNombre, bool pListado, EVNETECEntities contexto)
        {
            string query = string.Empty;

            // With pListado, the text matches names that contain it anywhere. Otherwise it is cast
            // to an int and matched against the id, so "5" returns payment type 5.
            if (pListado)
                query = @"SELECT * FROM SOLTENIX.TipoPagos WHERE Nombre LIKE '%' + @pNombre + '%'";
            else
                query = @"SELECT * FROM SOLTENIX.TipoPagos WHERE TipoPagoId = Cast( @pNombre as int) ";

            SqlParameter param1 = new SqlParameter("pNombre", pNombre);

            var result = contexto.Database.SqlQuery<TipoPagoDto>(query, param1).ToList();

            return result;
        }

        /// <summary>
        /// The next id is the highest existing TipoPagoId plus one, so ids 1, 3 and 7 give 8. An
        /// empty table gives 1.
        /// </summary>
        public int ObtenerCodigo(EVNETECEntities contexto)
        {
            var codigo = contexto.TipoPagos.FirstOrDefault();

            if (codigo != null)
                return contexto.TipoPagos.Max(x => x.TipoPagoId) + 1;
            else
                return 1;
        }
    }
}
