/*
 * Turns a tree-type key into a fresh IArbolFactory implementation, which callers then use to
 * create the matching edit form, fill the tree and filter it. Each call builds a new instance, and
 * each of those constructors creates its own manager or gestor, so no state is shared between
 * trees obtained from separate calls.
 */
using Soltenix.Comun.Utils;
using Soltenix.Gestor.Factories.Implementacion.Arboles;
using Soltenix.Gestor.Interfaces;
using Soltenix.Poco.Entity_Manager;
using System;
using System.Windows.Forms;

namespace Soltenix.Gestor.Factories
{
    public class ArbolEspecifico : ArbolFactory
    {
        public override IArbolFactory arbolImplementacion(string tipoArbol)
        {
            // Keys are matched exactly and case-sensitively. Most equal the class name without its
            // prefix, but "Zonas" yields ArbolZona, "Hamburguesa" yields ArbolHamburguesas, and
            // the last three keys keep the "Arbol" prefix.
            switch (tipoArbol)
            {
                case "GrupoPersonal": return new ArbolGrupoPersonal();
                case "Plantilla": return new ArbolPlantilla();
                case "PlantillaPresasSabores": return new ArbolPlantillaPresasSabores();
                case "PresasSaboresInsumos": return new ArbolPresasSaboresInsumos();
                case "PuntoVenta": return new ArbolPuntoVenta();
                case "TipoCliente": return new ArbolTipoCliente();
                case "ValesSeries": return new ArbolValesSeries();
                case "Zonas": return new ArbolZona();
                case "AliasImpresora": return new ArbolAliasImpresora();
                case "Clientes": return new ArbolClientes();
                case "Insumos": return new ArbolInsumos();
                case "Descuentos": return new ArbolDescuentos();
                case "Motivos": return new ArbolMotivos();
                // The "Pantallas" case returns an object whose members all throw when called.
                case "Pantallas": return new ArbolPantallas();
                case "Personal": return new ArbolPersonal();
                case "Promociones": return new ArbolPromociones();
                case "Proveedores": return new ArbolProveedores();
                case "Regiones": return new ArbolRegiones();
                case "Servidores": return new ArbolServidores();
                case "Stock": return new ArbolStock();
                case "Sucursales": return new ArbolSucursales();
                case "TipoVale": return new ArbolTipoVale();
                case "Unidades": return new ArbolUnidades();
                case "TipoPago": return new ArbolTipoPago();
                case "Hamburguesa": return new ArbolHamburguesas();
                case "ArbolMotivoAnulacionPedidoOnline": return new ArbolMotivoAnulacionPedidoOnline();
                case "ArbolInsumosCentral": return new ArbolInsumosCentral();
                case "ArbolStockCentral": return new ArbolStockCentral();
                // Any other key, including null or a differently cased one such as "zonas", ends
                // in NotImplementedException.
                default:
                    throw new NotImplementedException(); 
            }
        }
    }
}
