/*
 * Lets a test replace, for every TicketImpresionFactura object at once, the body of its drawing,
 * printing, text-formatting and property-accessor methods with a delegate the test supplies. Each
 * write-only static property in AllInstances passes its delegate to ShimRuntime. With it go the
 * target type, a null instance, the exact method name, the return type and the parameter types,
 * which together pick out the single method to detour. The delegate always takes the instance as
 * its first argument, followed by the method's own parameters in declaration order. Non-public
 * targets go through SetShimNonPublicInstance and public ones through SetShimPublicInstance, so
 * each call matches the visibility of the method it names. The setters keep no state of their own;
 * the registrations are held by the Fakes runtime.
 */
#pragma warning disable 1591

namespace Soltenix.Comun.Utils.Fakes
{
    using Soltenix.Comun;
    using Microsoft.QualityTools.Testing.Fakes.Shims;
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Drawing.Imaging;
    using ZXing;
    using ZXing.Common;
    
    
    /// <summary>
    /// Correcciones de compatibilidad (shim) para UtilFunciones
    /// </summary>
    public sealed partial class ShimUtilFunciones : ShimBase
    {
        
        /// <summary>
        /// Correcciones de compatibilidad (shim) para TicketImpresionFactura
        /// </summary>
        public partial class ShimTicketImpresionFactura : ShimBase<global::Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura>
        {
            
            public static partial class AllInstances
            {
                
                /// <summary>
                /// Establece la implementación del método DrawItemsSfeCorto(Soltenix.Comun.Utils.UtilFunciones+TicketImpresionFactura) basado en un delegado.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura> DrawItemsSfeCorto
                {
                    // DrawItemsSfeCorto takes no parameters and returns nothing, so the delegate
                    // is an Action over the instance alone. The attribute records the same method
                    // name that the setter passes as a string below.
                    [ShimMethodAttribute("DrawItemsSfeCorto", 36)]
                    set
                    {
                        // A null instance argument makes the detour apply to every
                        // TicketImpresionFactura rather than one object. The empty Type array
                        // selects the parameterless signature, and typeof(void) matches its lack
                        // of a return value.
                        ShimRuntime.SetShimNonPublicInstance(value, typeof(Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura), null, "DrawItemsSfeCorto", typeof(void), new Type[] {});
                    }
                }
                
                /// <summary>
                /// Establece la implementación del método DrawSeparator(Soltenix.Comun.Utils.UtilFunciones+TicketImpresionFactura,System.Drawing.Graphics,System.Single,System.Single,System.Single,System.Drawing.Color,System.Single) basado en un delegado.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura, System.Drawing.Graphics, float, float, float, System.Drawing.Color, float> DrawSeparatorGraphicsSingleSingleSingleColorSingle
                {
                    // DrawSeparator has six parameters, so the delegate carries seven type
                    // arguments: the instance first, then Graphics, three floats, Color and a
                    // final float, in declaration order.
                    [ShimMethodAttribute("DrawSeparator", 36)]
                    set
                    {
                        // The Type array must list the same types in the same order as the
                        // delegate's arguments after the instance. With floats and a Color
                        // interleaved, reordering the entries would describe a different signature
                        // from the one being shimmed.
                        ShimRuntime.SetShimNonPublicInstance(value, typeof(Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura), null, "DrawSeparator", typeof(void), new Type[] {
                                typeof(System.Drawing.Graphics), 
                                typeof(float), 
                                typeof(float), 
                                typeof(float), 
                                typeof(System.Drawing.Color), 
                                typeof(float)});
                    }
                }
                
                /// <summary>
                /// Establece la implementación del método DrawSubHeader(Soltenix.Comun.Utils.UtilFunciones+TicketImpresionFactura) basado en un delegado.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura> DrawSubHeader
                {
                    // DrawSubHeader is another parameterless, non-public void method, so its
                    // delegate receives only the TicketImpresionFactura being drawn.
                    [ShimMethodAttribute("DrawSubHeader", 36)]
                    set
                    {
                        // Once this is registered, any call to DrawSubHeader on any instance runs
                        // the test delegate instead of the real drawing code.
                        ShimRuntime.SetShimNonPublicInstance(value, typeof(Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura), null, "DrawSubHeader", typeof(void), new Type[] {});
                    }
                }
                
                /// <summary>
                /// Establece la implementación del método DrawSumary(Soltenix.Comun.Utils.UtilFunciones+TicketImpresionFactura) basado en un delegado.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura> DrawSumary
                {
                    // The lookup is by name, so the string must match the member's name character
                    // for character, spelling DrawSumary included.
                    [ShimMethodAttribute("DrawSumary", 36)]
                    set
                    {
                        // A non-public lookup with no parameters and a void return. Passing a
                        // delegate here silences this step for all instances while the other Draw
                        // methods keep their real bodies.
                        ShimRuntime.SetShimNonPublicInstance(value, typeof(Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura), null, "DrawSumary", typeof(void), new Type[] {});
                    }
                }
                
                /// <summary>
                /// Establece la implementación del método DrawTotales(Soltenix.Comun.Utils.UtilFunciones+TicketImpresionFactura) basado en un delegado.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura> DrawTotales
                {
                    // DrawTotales and DrawTotalesCorto are separate members, each with its own
                    // setter. Shimming one leaves the other running its real code.
                    [ShimMethodAttribute("DrawTotales", 36)]
                    set
                    {
                        // The registration is the same shape as the other parameterless Draw
                        // methods: null instance, a void return and an empty parameter list.
                        ShimRuntime.SetShimNonPublicInstance(value, typeof(Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura), null, "DrawTotales", typeof(void), new Type[] {});
                    }
                }
                
                /// <summary>
                /// Establece la implementación del método DrawTotalesCorto(Soltenix.Comun.Utils.UtilFunciones+TicketImpresionFactura) basado en un delegado.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura> DrawTotalesCorto
                {
                    // The delegate for DrawTotalesCorto receives the instance only; any values it
                    // needs must be read from that object or captured by the test.
                    [ShimMethodAttribute("DrawTotalesCorto", 36)]
                    set
                    {
                        // The exact name DrawTotalesCorto keeps this detour apart from
                        // DrawTotales, because names that only share a prefix are still different
                        // lookups.
                        ShimRuntime.SetShimNonPublicInstance(value, typeof(Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura), null, "DrawTotalesCorto", typeof(void), new Type[] {});
                    }
                }
                
                /// <summary>
                /// Establece la implementación del método get_FontName(Soltenix.Comun.Utils.UtilFunciones+TicketImpresionFactura) basado en un delegado.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura, string> FontNameGet
                {
                    // A property getter is shimmed through its accessor method, here get_FontName.
                    // The delegate is therefore a Func from the instance to the string that the
                    // property read will return.
                    [ShimMethodAttribute("get_FontName", 20)]
                    set
                    {
                        // A public lookup with an empty parameter list and a typeof(string)
                        // return. Reading FontName on any instance then yields whatever the
                        // delegate returns.
                        ShimRuntime.SetShimPublicInstance(value, typeof(Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura), null, "get_FontName", typeof(string), new Type[] {});
                    }
                }
                
                /// <summary>
                /// Establece la implementación del método set_FontName(Soltenix.Comun.Utils.UtilFunciones+TicketImpresionFactura,System.String) basado en un delegado.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura, string> FontNameSetString
                {
                    // The setter accessor set_FontName is shimmed separately. Its Action receives
                    // the instance and the string being assigned.
                    [ShimMethodAttribute("set_FontName", 20)]
                    set
                    {
                        // The single Type entry is the accessor's value parameter. The getter and
                        // setter are registered independently, so shimming only one leaves the
                        // other running its real code.
                        ShimRuntime.SetShimPublicInstance(value, typeof(Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura), null, "set_FontName", typeof(void), new Type[] {
                                typeof(string)});
                    }
                }
                
                /// <summary>
                /// Establece la implementación del método get_FontSize(Soltenix.Comun.Utils.UtilFunciones+TicketImpresionFactura) basado en un delegado.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura, int> FontSizeGet
                {
                    // get_FontSize returns int, so the delegate maps the instance to the int that
                    // any read of FontSize yields.
                    [ShimMethodAttribute("get_FontSize", 20)]
                    set
                    {
                        // Public lookup with no parameters and typeof(int) as the return type,
                        // which must match the delegate's last type argument.
                        ShimRuntime.SetShimPublicInstance(value, typeof(Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura), null, "get_FontSize", typeof(int), new Type[] {});
                    }
                }
                
                /// <summary>
                /// Establece la implementación del método get_FontSizePedido(Soltenix.Comun.Utils.UtilFunciones+TicketImpresionFactura) basado en un delegado.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura, int> FontSizePedidoGet
                {
                    // FontSizePedido is a distinct property from FontSize, with its own get_
                    // accessor name, so faking one does not affect the other.
                    [ShimMethodAttribute("get_FontSizePedido", 20)]
                    set
                    {
                        // The registration mirrors FontSizeGet but names get_FontSizePedido, and
                        // the runtime matches on that exact string.
                        ShimRuntime.SetShimPublicInstance(value, typeof(Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura), null, "get_FontSizePedido", typeof(int), new Type[] {});
                    }
                }
                
                /// <summary>
                /// Establece la implementación del método set_FontSizePedido(Soltenix.Comun.Utils.UtilFunciones+TicketImpresionFactura,System.Int32) basado en un delegado.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura, int> FontSizePedidoSetInt32
                {
                    // The Action receives the instance and the int being assigned to
                    // FontSizePedido. The test decides whether to store or ignore it.
                    [ShimMethodAttribute("set_FontSizePedido", 20)]
                    set
                    {
                        // One int parameter and a void return select set_FontSizePedido.
                        // Registering a delegate here replaces the assignment for every instance.
                        ShimRuntime.SetShimPublicInstance(value, typeof(Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura), null, "set_FontSizePedido", typeof(void), new Type[] {
                                typeof(int)});
                    }
                }
                
                /// <summary>
                /// Establece la implementación del método set_FontSize(Soltenix.Comun.Utils.UtilFunciones+TicketImpresionFactura,System.Int32) basado en un delegado.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura, int> FontSizeSetInt32
                {
                    // Pairing this with FontSizeGet lets a test fake both reading and writing
                    // FontSize. The delegate here receives the int being assigned.
                    [ShimMethodAttribute("set_FontSize", 20)]
                    set
                    {
                        // The parameter list holds exactly one int, matching the accessor's value
                        // argument; an empty array would not describe this setter.
                        ShimRuntime.SetShimPublicInstance(value, typeof(Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura), null, "set_FontSize", typeof(void), new Type[] {
                                typeof(int)});
                    }
                }
                
                /// <summary>
                /// Establece la implementación del método get_HeaderImage(Soltenix.Comun.Utils.UtilFunciones+TicketImpresionFactura) basado en un delegado.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura, System.Drawing.Image> HeaderImageGet
                {
                    // get_HeaderImage returns a System.Drawing.Image. The delegate may return any
                    // Image the test builds, or one it keeps between calls.
                    [ShimMethodAttribute("get_HeaderImage", 20)]
                    set
                    {
                        // The return type passed here is System.Drawing.Image, matching the
                        // delegate's Func result type.
                        ShimRuntime.SetShimPublicInstance(value, typeof(Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura), null, "get_HeaderImage", typeof(System.Drawing.Image), new Type[] {});
                    }
                }
                
                /// <summary>
                /// Establece la implementación del método set_HeaderImage(Soltenix.Comun.Utils.UtilFunciones+TicketImpresionFactura,System.Drawing.Image) basado en un delegado.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura, System.Drawing.Image> HeaderImageSetImage
                {
                    // The Action receives the instance and the Image being assigned to
                    // HeaderImage.
                    [ShimMethodAttribute("set_HeaderImage", 20)]
                    set
                    {
                        // The single Type entry is System.Drawing.Image, the value parameter of
                        // set_HeaderImage.
                        ShimRuntime.SetShimPublicInstance(value, typeof(Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura), null, "set_HeaderImage", typeof(void), new Type[] {
                                typeof(System.Drawing.Image)});
                    }
                }
                
                /// <summary>
                /// Establece la implementación del método get_MaxCharDescription(Soltenix.Comun.Utils.UtilFunciones+TicketImpresionFactura) basado en un delegado.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura, int> MaxCharDescriptionGet
                {
                    // MaxCharDescription and MaxChar are separate properties, each with its own
                    // pair of accessor setters in this class.
                    [ShimMethodAttribute("get_MaxCharDescription", 20)]
                    set
                    {
                        // The name get_MaxCharDescription keeps this detour apart from
                        // get_MaxChar, since the lookup uses the full name.
                        ShimRuntime.SetShimPublicInstance(value, typeof(Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura), null, "get_MaxCharDescription", typeof(int), new Type[] {});
                    }
                }
                
                /// <summary>
                /// Establece la implementación del método set_MaxCharDescription(Soltenix.Comun.Utils.UtilFunciones+TicketImpresionFactura,System.Int32) basado en un delegado.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura, int> MaxCharDescriptionSetInt32
                {
                    // The delegate receives the int being written to MaxCharDescription on
                    // whichever instance is assigned.
                    [ShimMethodAttribute("set_MaxCharDescription", 20)]
                    set
                    {
                        // One int parameter and a void return identify set_MaxCharDescription for
                        // the public lookup.
                        ShimRuntime.SetShimPublicInstance(value, typeof(Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura), null, "set_MaxCharDescription", typeof(void), new Type[] {
                                typeof(int)});
                    }
                }
                
                /// <summary>
                /// Establece la implementación del método get_MaxChar(Soltenix.Comun.Utils.UtilFunciones+TicketImpresionFactura) basado en un delegado.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura, int> MaxCharGet
                {
                    // get_MaxChar returns int. The delegate's result is what every read of MaxChar
                    // produces while the detour is active.
                    [ShimMethodAttribute("get_MaxChar", 20)]
                    set
                    {
                        // A public, parameterless lookup by the exact name get_MaxChar.
                        ShimRuntime.SetShimPublicInstance(value, typeof(Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura), null, "get_MaxChar", typeof(int), new Type[] {});
                    }
                }
                
                /// <summary>
                /// Establece la implementación del método set_MaxChar(Soltenix.Comun.Utils.UtilFunciones+TicketImpresionFactura,System.Int32) basado en un delegado.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura, int> MaxCharSetInt32
                {
                    // The Action's second argument is the int value assigned to MaxChar.
                    [ShimMethodAttribute("set_MaxChar", 20)]
                    set
                    {
                        // The Type array holds the single int value parameter of set_MaxChar.
                        ShimRuntime.SetShimPublicInstance(value, typeof(Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura), null, "set_MaxChar", typeof(void), new Type[] {
                                typeof(int)});
                    }
                }
                
                /// <summary>
                /// Establece la implementación del método NombreImpresora(Soltenix.Comun.Utils.UtilFunciones+TicketImpresionFactura) basado en un delegado.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura, string> NombreImpresora
                {
                    // NombreImpresora is an ordinary method, not an accessor, so its name carries
                    // no get_ prefix. It takes no arguments and returns a string.
                    [ShimMethodAttribute("NombreImpresora", 20)]
                    set
                    {
                        // The empty parameter array and typeof(string) return match the Func whose
                        // only input is the instance.
                        ShimRuntime.SetShimPublicInstance(value, typeof(Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura), null, "NombreImpresora", typeof(string), new Type[] {});
                    }
                }
                
                /// <summary>
                /// Establece la implementación del método PrintTicketCorto(Soltenix.Comun.Utils.UtilFunciones+TicketImpresionFactura,System.String,System.Boolean) basado en un delegado.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura, string, bool> PrintTicketCortoStringBoolean
                {
                    // PrintTicketCorto takes a string and a bool and returns nothing. The delegate
                    // receives the instance followed by those two values.
                    [ShimMethodAttribute("PrintTicketCorto", 20)]
                    set
                    {
                        // The order string, then bool must match the delegate's type arguments
                        // after the instance.
                        ShimRuntime.SetShimPublicInstance(value, typeof(Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura), null, "PrintTicketCorto", typeof(void), new Type[] {
                                typeof(string), 
                                typeof(bool)});
                    }
                }
                
                /// <summary>
                /// Establece la implementación del método PrintTicket(Soltenix.Comun.Utils.UtilFunciones+TicketImpresionFactura,System.String,System.Boolean) basado en un delegado.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura, string, bool> PrintTicketStringBoolean
                {
                    // PrintTicket has the same parameter types as PrintTicketCorto, so only the
                    // name string tells the two registrations apart.
                    [ShimMethodAttribute("PrintTicket", 20)]
                    set
                    {
                        // The same (string, bool) signature with a void return, registered by the
                        // name PrintTicket.
                        ShimRuntime.SetShimPublicInstance(value, typeof(Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura), null, "PrintTicket", typeof(void), new Type[] {
                                typeof(string), 
                                typeof(bool)});
                    }
                }
                
                /// <summary>
                /// Establece la implementación del método PrinterExists(Soltenix.Comun.Utils.UtilFunciones+TicketImpresionFactura,System.String) basado en un delegado.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura, string, bool> PrinterExistsString
                {
                    // PrinterExists takes a string and returns bool. In the Func, bool is the last
                    // type argument and is the return value, not a parameter.
                    [ShimMethodAttribute("PrinterExists", 20)]
                    set
                    {
                        // Only string appears in the Type array, because the return type bool is
                        // passed separately.
                        ShimRuntime.SetShimPublicInstance(value, typeof(Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura), null, "PrinterExists", typeof(bool), new Type[] {
                                typeof(string)});
                    }
                }
                
                /// <summary>
                /// Establece la implementación del método RutaImpresora(Soltenix.Comun.Utils.UtilFunciones+TicketImpresionFactura,System.String) basado en un delegado.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura, string, string> RutaImpresoraString
                {
                    // RutaImpresora maps a string argument to a string result. Its Func is
                    // instance, then the string input, then the string output.
                    [ShimMethodAttribute("RutaImpresora", 20)]
                    set
                    {
                        // One string parameter with a typeof(string) return; the lookup needs both
                        // to match the method.
                        ShimRuntime.SetShimPublicInstance(value, typeof(Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura), null, "RutaImpresora", typeof(string), new Type[] {
                                typeof(string)});
                    }
                }
                
                /// <summary>
                /// Establece la implementación del método get_TextoPedidoImage(Soltenix.Comun.Utils.UtilFunciones+TicketImpresionFactura) basado en un delegado.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura, System.Drawing.Image> TextoPedidoImageGet
                {
                    // get_TextoPedidoImage returns a System.Drawing.Image, faked in the same way
                    // as HeaderImage.
                    [ShimMethodAttribute("get_TextoPedidoImage", 20)]
                    set
                    {
                        // A public, parameterless lookup returning System.Drawing.Image.
                        ShimRuntime.SetShimPublicInstance(value, typeof(Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura), null, "get_TextoPedidoImage", typeof(System.Drawing.Image), new Type[] {});
                    }
                }
                
                /// <summary>
                /// Establece la implementación del método set_TextoPedidoImage(Soltenix.Comun.Utils.UtilFunciones+TicketImpresionFactura,System.Drawing.Image) basado en un delegado.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura, System.Drawing.Image> TextoPedidoImageSetImage
                {
                    // The delegate receives the instance and the Image assigned to
                    // TextoPedidoImage.
                    [ShimMethodAttribute("set_TextoPedidoImage", 20)]
                    set
                    {
                        // The single Type entry is the Image value parameter of
                        // set_TextoPedidoImage.
                        ShimRuntime.SetShimPublicInstance(value, typeof(Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura), null, "set_TextoPedidoImage", typeof(void), new Type[] {
                                typeof(System.Drawing.Image)});
                    }
                }
                
                /// <summary>
                /// Establece la implementación del método YPosition(Soltenix.Comun.Utils.UtilFunciones+TicketImpresionFactura) basado en un delegado.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura, float> YPosition
                {
                    // YPosition is a non-public method with no parameters that returns float. The
                    // delegate therefore returns whatever float the test wants it to yield.
                    [ShimMethodAttribute("YPosition", 36)]
                    set
                    {
                        // The non-public lookup pairs typeof(float) as the return with an empty
                        // parameter list.
                        ShimRuntime.SetShimNonPublicInstance(value, typeof(Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura), null, "YPosition", typeof(float), new Type[] {});
                    }
                }
                
                /// <summary>
                /// Establece la implementación del método centrarTextoNegrita(Soltenix.Comun.Utils.UtilFunciones+TicketImpresionFactura,System.String) basado en un delegado.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura, string, string> centrarTextoNegritaString
                {
                    // centrarTextoNegrita maps a string to a string. The delegate can return a
                    // fixed value or transform its input.
                    [ShimMethodAttribute("centrarTextoNegrita", 20)]
                    set
                    {
                        // The name centrarTextoNegrita differs from centrarTexto only by its
                        // suffix. Exact-name lookup keeps the two detours separate.
                        ShimRuntime.SetShimPublicInstance(value, typeof(Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura), null, "centrarTextoNegrita", typeof(string), new Type[] {
                                typeof(string)});
                    }
                }
                
                /// <summary>
                /// Establece la implementación del método centrarTexto(Soltenix.Comun.Utils.UtilFunciones+TicketImpresionFactura,System.String) basado en un delegado.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura, string, string> centrarTextoString
                {
                    // The same string-to-string shape as centrarTextoNegrita, registered under the
                    // shorter name.
                    [ShimMethodAttribute("centrarTexto", 20)]
                    set
                    {
                        // One string parameter with a string return identifies centrarTexto for
                        // the public lookup.
                        ShimRuntime.SetShimPublicInstance(value, typeof(Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura), null, "centrarTexto", typeof(string), new Type[] {
                                typeof(string)});
                    }
                }
                
                /// <summary>
                /// Establece la implementación del método exportarPdf(Soltenix.Comun.Utils.UtilFunciones+TicketImpresionFactura,System.String,System.String,System.String) basado en un delegado.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura, string, string, string> exportarPdfStringStringString
                {
                    // exportarPdf takes three strings and returns nothing. The Action lists the
                    // instance followed by the three strings in parameter order.
                    [ShimMethodAttribute("exportarPdf", 20)]
                    set
                    {
                        // All three entries are string, so the count of three is what
                        // distinguishes this signature from any single-string overload.
                        ShimRuntime.SetShimPublicInstance(value, typeof(Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura), null, "exportarPdf", typeof(void), new Type[] {
                                typeof(string), 
                                typeof(string), 
                                typeof(string)});
                    }
                }
                
                /// <summary>
                /// Establece la implementación del método pr_PrintPage(Soltenix.Comun.Utils.UtilFunciones+TicketImpresionFactura,System.Object,System.Drawing.Printing.PrintPageEventArgs) basado en un delegado.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura, object, System.Drawing.Printing.PrintPageEventArgs> pr_PrintPageObjectPrintPageEventArgs
                {
                    // pr_PrintPage has the (object sender, PrintPageEventArgs e) shape of a
                    // PrintDocument page handler. Here the delegate receives the instance first,
                    // then sender and e.
                    [ShimMethodAttribute("pr_PrintPage", 36)]
                    set
                    {
                        // A non-public lookup on object and PrintPageEventArgs with a void return.
                        ShimRuntime.SetShimNonPublicInstance(value, typeof(Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura), null, "pr_PrintPage", typeof(void), new Type[] {
                                typeof(object), 
                                typeof(System.Drawing.Printing.PrintPageEventArgs)});
                    }
                }
                
                /// <summary>
                /// Establece la implementación del método pr_PrintPageSfeCorto(Soltenix.Comun.Utils.UtilFunciones+TicketImpresionFactura,System.Object,System.Drawing.Printing.PrintPageEventArgs) basado en un delegado.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura, object, System.Drawing.Printing.PrintPageEventArgs> pr_PrintPageSfeCortoObjectPrintPageEventArgs
                {
                    // pr_PrintPageSfeCorto shares pr_PrintPage's parameter types, so only the name
                    // separates the two detours.
                    [ShimMethodAttribute("pr_PrintPageSfeCorto", 36)]
                    set
                    {
                        // Registered through the non-public lookup with the same two parameter
                        // types as pr_PrintPage.
                        ShimRuntime.SetShimNonPublicInstance(value, typeof(Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura), null, "pr_PrintPageSfeCorto", typeof(void), new Type[] {
                                typeof(object), 
                                typeof(System.Drawing.Printing.PrintPageEventArgs)});
                    }
                }
                
                /// <summary>
                /// Establece la implementación del método pr_PrintPageSfe(Soltenix.Comun.Utils.UtilFunciones+TicketImpresionFactura,System.Object,System.Drawing.Printing.PrintPageEventArgs) basado en un delegado.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura, object, System.Drawing.Printing.PrintPageEventArgs> pr_PrintPageSfeObjectPrintPageEventArgs
                {
                    // pr_PrintPageSfe is a third handler with the same (object,
                    // PrintPageEventArgs) signature, shimmed independently of the other two.
                    [ShimMethodAttribute("pr_PrintPageSfe", 36)]
                    set
                    {
                        // The exact name pr_PrintPageSfe is used, distinct from both pr_PrintPage
                        // and pr_PrintPageSfeCorto.
                        ShimRuntime.SetShimNonPublicInstance(value, typeof(Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura), null, "pr_PrintPageSfe", typeof(void), new Type[] {
                                typeof(object), 
                                typeof(System.Drawing.Printing.PrintPageEventArgs)});
                    }
                }
                
                /// <summary>
                /// Establece la implementación del método textoDecimal(Soltenix.Comun.Utils.UtilFunciones+TicketImpresionFactura,System.Decimal) basado en un delegado.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura, decimal, string> textoDecimalDecimal
                {
                    // textoDecimal takes a decimal and returns a string. The delegate receives the
                    // instance and that decimal.
                    [ShimMethodAttribute("textoDecimal", 20)]
                    set
                    {
                        // The parameter type must be System.Decimal, not double or float, for the
                        // lookup to match this method.
                        ShimRuntime.SetShimPublicInstance(value, typeof(Soltenix.Comun.Utils.UtilFunciones.TicketImpresionFactura), null, "textoDecimal", typeof(string), new Type[] {
                                typeof(decimal)});
                    }
                }
            }
        }
    }
}
#pragma warning restore 1591
