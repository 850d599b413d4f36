/*
 * Reads voucher types from SOLTENIX.TipoVale for lists and searches, and proposes the next
 * two-digit type code from the highest existing one.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace Soltenix.Gestor.Negocio
{
    public class GestorTipoVale : IGestorTipoVale
    {
        public List<TipoValeLista> ObtenerListaTipoVales<TipoValeLista>(EVNETECEntities contexto)
        {
            List<TipoValeLista> TipoValesLista = new List<TipoValeLista>();
            // Every row gets a constant '0' parent code and a display text made of the code, ' - '
            // and the right-trimmed description; no filter or ordering is applied.
            TipoValesLista = contexto.Database
            .SqlQuery<TipoValeLista>(@"SELECT '0' as CodTipoValePadre, CodTipoVale, CodTipoVale + ' - ' + rtrim(Descripcion) as Descripcion FROM SOLTENIX.TipoVale")
            .ToList();

            return TipoValesLista;
        }

        public List<TipoValeDto> FiltrarTipoVales<TipoValeDto>(string pDescripcion, bool pListado, EVNETECEntities contexto)
        {
            string strSQL = string.Empty;
            // A listing search matches the text anywhere in the description, so % or _ in the
            // input act as LIKE wildcards; otherwise the text must equal the code exactly.
            if (pListado)
                strSQL = "SELECT * FROM SOLTENIX.TipoVale WHERE Descripcion LIKE '%' + @pDescripcion + '%'";
            else
                strSQL = "SELECT * FROM SOLTENIX.TipoVale WHERE CodTipoVale = @pDescripcion";

            var _pDescripcion = new SqlParameter("pDescripcion", pDescripcion);
            object[] param = new object[] { _pDescripcion };

            List<TipoValeDto> respuesta = contexto.Database.SqlQuery<TipoValeDto>(strSQL, param).ToList();
            return respuesta;
        }

        /// <summary>
        /// Obtener Codigo de TipoVale
        /// </summary>
        /// <param name="contexto">Entidades de conexion a la BD</param>
        /// <returns></returns>
        public string ObtenerCodigoTipoVale(EVNETECEntities contexto)
        {
            // Starting at "00" makes an empty table yield "01".
            string respueta = "00";

            if (contexto.TipoVale.Max(x => x.CodTipoVale) != null)
            {
                respueta = contexto.TipoVale.Max(x => x.CodTipoVale);
            }

            // The code is parsed as an integer and padded to two digits below 10: "07" becomes
            // "08", "09" becomes "10", "15" becomes "16". A non-numeric maximum makes int.Parse
            // throw.
            if (int.Parse(respueta) < 9)
                respueta = "0" + (int.Parse(respueta) + 1).ToString();
            else
                respueta = (int.Parse(respueta) + 1).ToString();

            return respueta;
        }
    }
}
