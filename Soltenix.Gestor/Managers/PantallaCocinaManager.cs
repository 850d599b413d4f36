/*
 * Forwards three operations on comandas en pantalla to IGestorPantallas, opening and disposing a
 * new EVNETECEntities context for each call on the ConexionBDCOI connection string. Failures are
 * handled in two ways: the delete and modify calls wrap and rethrow the exception, while the
 * listing call returns null.
 */
using Soltenix.Gestor.Interfaces;
using Soltenix.Gestor.Negocio;
using Soltenix.Poco.Entity_Manager;
using System;
using System.Linq;
using Soltenix.Poco.Modelos;
using System.Data;
using Soltenix.Comun.Utils;

namespace Soltenix.Gestor.Managers
{
    public  class PantallaCocinaManager
    {
        private IGestorPantallas _GestorPantallas;
        private string _CadenaConexion;

        public PantallaCocinaManager()
        {
            _GestorPantallas =new GestorPantallas();
            _CadenaConexion = ConexionBDCOI.CadenaConexion();
        }
        public void EliminaComandasenPantalla()
        {
            using (var entity = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    _GestorPantallas.EliminaComandasenPantalla(entity);

                }
                catch (Exception ex)
                {

                    // Rethrows with the same message and keeps the original exception as
                    // InnerException, so the cause and its stack trace are still reachable.
                    throw new Exception(ex.Message, ex);
                }
            }
        }

         public DataTable ObtieneComandasenPantalla(string pantalla)
        {
            using (var entity = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    // ToList runs the query while the context is still open. The rows are then
                    // turned into a DataTable by UtilFunciones.
                    var lista= _GestorPantallas.ObtieneComandasenPantalla<ComandaPantallaDto>(pantalla, entity).ToList();

                    var dt= UtilFunciones.ConvertirListaDataTable(lista);
                   
                    return dt;

                }
                catch (Exception ex)
                { 
                    var msgt = ex.Message;
                    // Any failure, including one in the conversion, yields null rather than an
                    // exception, so callers must check the table for null before reading it.
                    return null;
                }
            }
        }
        public ResultadoDto ModificaComandasenPantalla(int pNumComanda,string pPunto, string ppantalla,int pfactura)
        {
            using (var entity = new EVNETECEntities(_CadenaConexion))
            {
                try
                {
                    var lista = _GestorPantallas.ModificaComandasenPantalla(pNumComanda, ppantalla,pfactura, entity);

                    
                    return lista;

                }
                catch (Exception ex)
                {

                    throw new Exception(ex.Message, ex);
                }
            }
        }
    }
}
