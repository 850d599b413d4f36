/*
 * Serves online-order cancellation reasons from SOLTENIX.MotivoAnulacionPedidosOnline with raw SQL
 * on the caller's context. It offers a search, a flat tree list, and a check for whether any
 * reason allows reassigning the order. No state is kept between calls.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Interfaces.Arboles;
using Soltenix.Poco.Entity_Manager;
using Soltenix.Poco.Modelos;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace Soltenix.Gestor.Negocio.Arboles
{
    public class GestorMotivoAnulacionOnline : IGestorMotivoAnulacionOnline
    {
        public List<MotivoAnulacionOnlineDto> FiltroDatos<MotivoAnulacionOnlineDto>(string pDescripcion, bool pListado, EVNETECEntities contexto)
        {
            string SQLComando = string.Empty;

            // When true, the description must contain the text. When false, the text is compared
            // for equality with MotivoAnulacionId.
            if (pListado)
                SQLComando = "SELECT * FROM SOLTENIX.MotivoAnulacionPedidosOnline WHERE Descripcion LIKE '%' + @pDescripcion + '%'";
            else
                SQLComando = "SELECT * FROM SOLTENIX.MotivoAnulacionPedidosOnline WHERE MotivoAnulacionId = @pDescripcion ";

            SqlParameter pDesc = new SqlParameter("@pDescripcion", pDescripcion);
            List<MotivoAnulacionOnlineDto> Item = contexto.Database.SqlQuery<MotivoAnulacionOnlineDto>(SQLComando, pDesc).ToList();
            return Item;
        }

        public List<MotivoAnulacionListaDto> ObtenerListaMotivoAnulacionArbol<MotivoAnulacionListaDto>(EVNETECEntities contexto)
        {
            List<MotivoAnulacionListaDto> Item;

            // The id is cast to varchar(3), both as its own column and before '+', so '+' joins
            // text instead of adding to a numeric id. For example, 12 and 'Cliente' give '12
            // Cliente', and every row hangs under parent '0'.
            string SQLComando = "SELECT '0' as MotivoAnulacionPadre, cast(MotivoAnulacionId as varchar(3)) as MotivoAnulacionId, cast(MotivoAnulacionId as varchar(3)) + ' ' + Descripcion as Descripcion FROM SOLTENIX.MotivoAnulacionPedidosOnline";
            Item = contexto.Database.SqlQuery<MotivoAnulacionListaDto>(SQLComando).ToList();

            return Item;
        }

        public bool ValidaReasignacionPedido(EVNETECEntities contexto)
        {
            bool Item;

            // Returns true when at least one reason has ReasignacionPedido = 1. With no such row
            // the query returns nothing, and FirstOrDefault yields false.
            string SQLComando = "SELECT top 1 isnull(ReasignacionPedido, 0) FROM SOLTENIX.MotivoAnulacionPedidosOnline where ReasignacionPedido = 1";
            Item = contexto.Database.SqlQuery<bool>(SQLComando).FirstOrDefault();
            return Item;


        }
    }
}
