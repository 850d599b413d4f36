/*
 * Sets the heading and form label for a tree screen from a type name given as a string. The
 * constructor parses that string into EnumTipoArbol and picks a fixed pair of Spanish texts for
 * each known value. Several values share a pair. Any string that does not parse, or does not match
 * a case, leaves both texts null. The values are set once at construction, and afterwards can be
 * changed only through the public setters.
 */
using Soltenix.Comun.Enums;

namespace Soltenix.Poco.Modelos.Arboles
{
    /// <summary>
    /// Holds only the two display strings; there is no other state or behavior.
    /// </summary>
    public class BaseArbolModel
    {
        /// <summary>
        /// Heading text for the screen; null if the constructor matched no case.
        /// </summary>
        public string Titulo { get; set; }
        /// <summary>
        /// Label text for the form's code and description field; null under the same conditions as
        /// Titulo.
        /// </summary>
        public string LabelFormulario { get; set; }

        /// <summary>
        /// Resolves the texts once, here, so callers must pass the type name when creating the
        /// object. There is no parameterless constructor.
        /// </summary>
        public BaseArbolModel(string tipoArbol)
        {
            // This TryParse overload is case sensitive, so "EnumZona" matches but "enumzona" does
            // not and leaves both texts null. A null string also fails. A numeric string such as
            // "3" parses to the enum value with that number, even one not defined.
            if (System.Enum.TryParse(tipoArbol, out EnumTipoArbol tipoArbolEnum))
            {
                // Each case assigns both properties together, so they are always set as a pair or
                // not at all.
                switch (tipoArbolEnum)
                {
                    // Example: "EnumGrupoPersonal" gives Titulo "Personal a Buscar" and the group
                    // code and description label.
                    case EnumTipoArbol.EnumGrupoPersonal:
                        Titulo = "Personal a Buscar";
                        LabelFormulario = "Código y Descripción de Grupo de Personal";
                        break;
                    // The three template kinds fall through to one shared pair, so all three
                    // screens show the heading "Plantillas".
                    case EnumTipoArbol.EnumPlantillaAlias:
                    case EnumTipoArbol.EnumPlantillaInsumo:
                    case EnumTipoArbol.EnumPlantillaPromocion:
                        Titulo = "Plantillas";
                        LabelFormulario = "Código y descripción de Plantilla";
                        break;
                    case EnumTipoArbol.EnumPuntoDeVenta:
                        Titulo = "Puntos de Venta";
                        LabelFormulario = "Código y Descripción Punto de Venta";
                        break;
                    case EnumTipoArbol.EnumTipoCliente:
                        Titulo = "Tipos Cliente";
                        LabelFormulario = "Código y Descripción de Tipo de Cliente";
                        break;
                    // Its label is the single word "Serie", not a code and description phrase.
                    case EnumTipoArbol.EnumSerie:
                        Titulo = "Series";
                        LabelFormulario = "Serie";
                        break;
                    case EnumTipoArbol.EnumZona:
                        Titulo = "Zonas";
                        LabelFormulario = "Código y Descripción de Zona";
                        break;
                    case EnumTipoArbol.EnumAliasImpresora:
                        Titulo = "Alias de Impresora";
                        LabelFormulario = "Código y Descripción de Alias Impresoras";
                        break;
                    case EnumTipoArbol.EnumCliente:
                        Titulo = "Clientes";
                        LabelFormulario = "Código y Nombre de Clientes";
                        break;
                    case EnumTipoArbol.EnumInsumo:
                        Titulo = "Insumos";
                        LabelFormulario = "Código y Nombre de Insumo";
                        break;
                    case EnumTipoArbol.EnumDescuento:
                        Titulo = "Descuentos";
                        LabelFormulario = "Código y Descripción del Descuento";
                        break;
                    // Shares its label with EnumMotivoAnulacionOnLine below, and only the heading
                    // differs.
                    case EnumTipoArbol.EnumMotivo:
                        Titulo = "Motivos";
                        LabelFormulario = "Código y Nombre de Motivo";
                        break;

                    case EnumTipoArbol.EnumAliasPantalla:
                        Titulo = "Pantallas";
                        LabelFormulario = "Código y Descripción de Alias Pantallas";
                        break;
                    case EnumTipoArbol.EnumPersonal:
                        Titulo = "Personal";
                        LabelFormulario = "Código y Nombre de Personal";
                        break;
                    case EnumTipoArbol.EnumPromocion:
                        Titulo = "Promociones";
                        LabelFormulario = "Código y Descripción de la Promoción";
                        break;
                    case EnumTipoArbol.EnumProveedor:
                        Titulo = "Proveedores";
                        LabelFormulario = "Código y Nombre de Proveedor";
                        break;
                    case EnumTipoArbol.EnumRegion:
                        Titulo = "Regiones";
                        LabelFormulario = "Código y Descripción de Región";
                        break;
                    case EnumTipoArbol.EnumServidor:
                        Titulo = "Servidores";
                        LabelFormulario = "Código y Descripción de Plantilla";
                        break;
                    case EnumTipoArbol.EnumProductos:
                        Titulo = "Productos";
                        LabelFormulario = "Código y Nombre de Artículo";
                        break;
                    case EnumTipoArbol.EnumSucursales:
                        Titulo = "Sucursales";
                        LabelFormulario = "Código y Nombre de Sucursal";
                        break;
                    // The label here is just "Código", with no description part.
                    case EnumTipoArbol.EnumTipoDeVale:
                        Titulo = "Tipos de Vales";
                        LabelFormulario = "Código";
                        break;
                    case EnumTipoArbol.EnumUnidad:
                        Titulo = "Unidades";
                        LabelFormulario = "Código y Nombre de Unidad";
                        break;
                    // The label here is just "Descripción".
                    case EnumTipoArbol.EnumTipoPago:
                        Titulo = "Tipo de Pago";
                        LabelFormulario = "Descripción";
                        break;
                    case EnumTipoArbol.EnumMotivoAnulacionOnLine:
                        Titulo = "Motivo Anulacion Online";
                        LabelFormulario = "Código y Nombre de Motivo";
                        break;
                    // Reuses the EnumInsumo label with a different heading; the products pair
                    // below does the same with EnumProductos.
                    case EnumTipoArbol.EnumInsumosCentral:
                        Titulo = "Insumos Central";
                        LabelFormulario = "Código y Nombre de Insumo";
                        break;
                    case EnumTipoArbol.EnumProductosCentral:
                        Titulo = "Porductos Central";
                        LabelFormulario = "Código y Nombre de Artículo";
                        break;
                    // Reached by a defined enum value with no case here, or by a numeric string
                    // parsed to an undefined value; both texts stay null.
                    default:
                        break;
                }
            }
        }
    }
}
