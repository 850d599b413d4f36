/*
 * Supplies fixed Spanish display text, a Titulo and a LabelFormulario string, for each kind of
 * tree-style lookup form, grouped as nested classes inside one static holder. Every property is a
 * get-only instance property that returns a string literal, so the nested classes hold no state
 * and need no setup before use. The nested classes share no base type or interface, so a caller
 * has to pick the concrete class to read a given pair. Changing a literal changes only the text
 * that callers receive.
 */
namespace Soltenix.Comun.Constantes
{
    /// <summary>
    /// Being static, ConstArbol cannot be instantiated and serves only as a namespace-like
    /// container; its nested classes are not static, so a caller reads a text with an instance, for
    /// example new ConstArbol.FormArbolZonas().Titulo, and every instance of a class returns
    /// identical values.
    /// </summary>
    public static class ConstArbol
    {
        /// <summary>
        /// Each class here follows the same shape, Titulo plus LabelFormulario, and each getter
        /// returns a literal that C# interns, so two reads of FormGrupoPersonal.Titulo yield the
        /// same string instance and allocate nothing.
        /// </summary>
        public class FormGrupoPersonal
        {

            public string Titulo
            {
                get { return "Personal a Buscar"; }
            }

            public string LabelFormulario
            {
                // Accented characters such as the ó in Código are compiled into the literal, so
                // the source file must keep an encoding that preserves them or the returned text
                // changes.
                get { return "Código y Descripción de Grupo de Personal"; }
            }

        }

        public class FormPlantilla
        {

            public string Titulo
            {
                get { return "Plantillas"; }
            }

            public string LabelFormulario
            {
                get { return "Código y descripción de Plantilla"; }
            }

        }

        public class FormPuntoVenta
        {

            public string Titulo
            {
                get { return "Puntos de Venta"; }
            }

            public string LabelFormulario
            {
                get { return "Código y Descripción Punto de Venta"; }
            }

        }

        public class FormTipoCliente
        {

            public string Titulo
            {
                get { return "Tipos Cliente"; }
            }

            public string LabelFormulario
            {
                get { return "Código y Descripción de Tipo de Cliente"; }
            }

        }

        /// <summary>
        /// Unlike most classes, the label here is the single word Serie rather than a "Código y
        /// ..." phrase, so layouts sized for the longer labels get a much shorter string.
        /// </summary>
        public class FormValesSeries
        {

            public string Titulo
            {
                get { return "Series"; }
            }

            public string LabelFormulario
            {
                get { return "Serie"; }
            }

        }

        public class FormArbolZonas
        {

            public string Titulo
            {
                get { return "Zonas"; }
            }

            public string LabelFormulario
            {
                get { return "Código y Descripción de Zona"; }
            }

        }

        public class FormArbolAliasImpresora
        {

            public string Titulo
            {
                get { return "Alias de Impresora"; }
            }

            public string LabelFormulario
            {
                get { return "Código y Descripción de Alias Impresoras"; }
            }

        }

        /// <summary>
        /// Where the listed item is a named entity (clients, supplies, reasons, staff, suppliers,
        /// articles, branches, units), the label says Nombre; elsewhere it says Descripción.
        /// </summary>
        public class FormArbolCliente
        {

                public string Titulo
                {
                    get { return "Clientes"; }
                }

                public string LabelFormulario
                {
                    get { return "Código y Nombre de Clientes"; }
                }

        }

        public class FormArbolDescuentos
        {

            public string Titulo
            {
                get { return "Descuentos"; }
            }

            public string LabelFormulario
            {
                get { return "Código y Descripción del Descuento"; }
            }

        }

        public class FormArbolInsumos
        {

            public string Titulo
            {
                get { return "Insumos"; }
            }

            public string LabelFormulario
            {
                get { return "Código y Nombre de Insumo"; }
            }

        }

        public class FormArbolMotivo
        {

            public string Titulo
            {
                get { return "Motivos"; }
            }

            public string LabelFormulario
            {
                get { return "Código y Nombre de Motivo"; }
            }

        }

        public class FormArbolPantallas
        {

            public string Titulo
            {
                get { return "Pantallas"; }
            }

            public string LabelFormulario
            {
                get { return "Código y Descripción de Alias Pantallas"; }
            }

        }

        public class FormArbolPersonal
        {

            public string Titulo
            {
                get { return "Personal"; }
            }

            public string LabelFormulario
            {
                get { return "Código y Nombre de Personal"; }
            }

        }

        public class FormArbolPromocion
        {

            public string Titulo
            {
                get { return "Promociones"; }
            }

            public string LabelFormulario
            {
                get { return "Código y Descripción de la Promoción"; }
            }

        }

        public class FormArbolProveedores
        {

            public string Titulo
            {
                get { return "Proveedores"; }
            }

            public string LabelFormulario
            {
                get { return "Código y Nombre de Proveedor"; }
            }

        }

        public class FormArbolRegiones
        {

            public string Titulo
            {
                get { return "Regiones"; }
            }

            public string LabelFormulario
            {
                get { return "Código y Descripción de Región"; }
            }

        }

        public class FormArbolServidores
        {

            public string Titulo
            {
                get { return "Servidores"; }
            }

            public string LabelFormulario
            {
                get { return "Código y Descripción de Plantilla"; }
            }

        }

        public class FormArbolStock
        {

            public string Titulo
            {
                get { return "Productos"; }
            }

            public string LabelFormulario
            {
                get { return "Código y Nombre de Artículo"; }
            }

        }

        public class FormArbolSucursales
        {

            public string Titulo
            {
                get { return "Sucursales"; }
            }

            public string LabelFormulario
            {
                get { return "Código y Nombre de Sucursal"; }
            }

        }

        /// <summary>
        /// The label is only the word Código, with no description or name part.
        /// </summary>
        public class FormArbolTipoVale
        {

            public string Titulo
            {
                get { return "Tipos de Vales"; }
            }

            public string LabelFormulario
            {
                get { return "Código"; }
            }

        }

        public class FormArbolUnidades
        {

            public string Titulo
            {
                get { return "Unidades"; }
            }

            public string LabelFormulario
            {
                get { return "Código y Nombre de Unidad"; }
            }

        }

        /// <summary>
        /// Here the title is singular and the label plural, and the label carries no "Código y ..."
        /// prefix, reversing the pattern used by the other classes.
        /// </summary>
        public class FormTipoPago
        {

            public string Titulo
            {
                get { return "Tipo Pago"; }
            }

            public string LabelFormulario
            {
                get { return "Tipos de Pago"; }
            }

        }
    }
}
