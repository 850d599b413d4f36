/*
 * Redirects calls to the static and instance methods of Seguridad and UtilFormulario to
 * test-supplied delegates through the Microsoft Fakes shim runtime. Each settable property
 * registers its delegate as a detour with ShimRuntime, matching the target method by type, name,
 * return type and parameter types. The Behavior setters choose what happens to members that have
 * no delegate. Shims only take effect while a ShimsContext is open, so a test must open one before
 * assigning any of these properties. Detours set on a ShimUtilFormulario wrapper affect only its
 * wrapped object, while AllInstances detours affect every instance.
 */
namespace Soltenix.Comun.Utils.Fakes
{
    using System;
    using Microsoft.QualityTools.Testing.Fakes;
    using Microsoft.QualityTools.Testing.Fakes.Instances;
    using Microsoft.QualityTools.Testing.Fakes.Stubs;
    using Microsoft.QualityTools.Testing.Fakes.Shims;
    
    
    /// <summary>
    /// Correcciones de compatibilidad (shim) de Seguridad
    /// </summary>
    [ShimClassAttribute(typeof(Soltenix.Comun.Utils.Seguridad))]
    [System.Diagnostics.DebuggerNonUserCode()]
    [System.Diagnostics.DebuggerDisplay("Correcciones de compatibilidad (shim) de Seguridad")]
    public sealed class ShimSeguridad : ShimBase
    {
        
        /// <summary>
        /// The constructor is private, so ShimSeguridad cannot be instantiated and is used only
        /// through its static members.
        /// </summary>
        private ShimSeguridad() : 
                base(typeof(Soltenix.Comun.Utils.Seguridad))
        {
        }
        
        public static void BehaveAsCurrent()
        {
            // With CurrentProxy, any Seguridad method that has no assigned delegate keeps running
            // its real code.
            Behavior = ShimBehaviors.CurrentProxy;
        }
        
        public static void BehaveAsNotImplemented()
        {
            // With NotImplemented, calling any Seguridad method that has no delegate throws
            // instead of running the real method, which exposes untested dependencies.
            Behavior = ShimBehaviors.NotImplemented;
        }
        
        public static global::Microsoft.QualityTools.Testing.Fakes.Shims.IShimBehavior Behavior
        {
            set
            {
                // The behavior is attached to the whole target type, so it covers every member of
                // Seguridad that has not been given its own delegate.
                ShimBehaviors.AttachToType(typeof(Soltenix.Comun.Utils.Seguridad), value);
            }
        }
        
        /// <summary>
        /// Establezca un método stub en Decrypt(String input)
        /// </summary>
        public static global::Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string, string> DecryptString
        {
            [ShimMethodAttribute("Decrypt", 24)]
            set
            {
                // The detour is matched by the name "Decrypt", a string return type and a single
                // string parameter, so an overload with a different signature would not be
                // replaced. Assigning again replaces the previous delegate.
                ShimRuntime.SetShimPublicStatic((System.Delegate)value, typeof(global::Soltenix.Comun.Utils.Seguridad), "Decrypt", typeof(string), new Type[] {
                            typeof(string)});
            }
        }
        
        /// <summary>
        /// Establezca un método stub en Encrypt(String input)
        /// </summary>
        public static global::Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string, string> EncryptString
        {
            [ShimMethodAttribute("Encrypt", 24)]
            set
            {
                ShimRuntime.SetShimPublicStatic((System.Delegate)value, typeof(global::Soltenix.Comun.Utils.Seguridad), "Encrypt", typeof(string), new Type[] {
                            typeof(string)});
            }
        }
        
        /// <summary>
        /// Establezca un método stub en GetMD5(String input)
        /// </summary>
        public static global::Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string, string> GetMD5String
        {
            [ShimMethodAttribute("GetMD5", 24)]
            set
            {
                ShimRuntime.SetShimPublicStatic((System.Delegate)value, typeof(global::Soltenix.Comun.Utils.Seguridad), "GetMD5", typeof(string), new Type[] {
                            typeof(string)});
            }
        }
        
        /// <summary>
        /// Establezca un método stub en desencriptarQR(String input)
        /// </summary>
        public static global::Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string, string> desencriptarQRString
        {
            [ShimMethodAttribute("desencriptarQR", 40)]
            set
            {
                // desencriptarQR is not public in Seguridad, so it is registered through the
                // non-public lookup. Tests can still replace it even though they cannot call it
                // directly.
                ShimRuntime.SetShimNonPublicStatic((System.Delegate)value, typeof(global::Soltenix.Comun.Utils.Seguridad), "desencriptarQR", typeof(string), new Type[] {
                            typeof(string)});
            }
        }
        
        /// <summary>
        /// Establezca un método stub en encriptarQR(String input)
        /// </summary>
        public static global::Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string, string> encriptarQRString
        {
            [ShimMethodAttribute("encriptarQR", 40)]
            set
            {
                // Like desencriptarQR, encriptarQR is matched with the non-public lookup and the
                // same string-to-string signature.
                ShimRuntime.SetShimNonPublicStatic((System.Delegate)value, typeof(global::Soltenix.Comun.Utils.Seguridad), "encriptarQR", typeof(string), new Type[] {
                            typeof(string)});
            }
        }
    }
    
    /// <summary>
    /// Correcciones de compatibilidad (shim) de UtilFormulario
    /// </summary>
    [ShimClassAttribute(typeof(Soltenix.Comun.Utils.UtilFormulario))]
    [System.Diagnostics.DebuggerNonUserCode()]
    [System.Diagnostics.DebuggerDisplay("Correcciones de compatibilidad (shim) de UtilFormulario")]
    public class ShimUtilFormulario : Microsoft.QualityTools.Testing.Fakes.Shims.ShimBase<Soltenix.Comun.Utils.UtilFormulario>
    {
        
        public ShimUtilFormulario()
        {
        }
        
        /// <summary>
        /// Wraps an existing object so that the instance setters below redirect calls only on that
        /// object. Other UtilFormulario instances keep their own behavior.
        /// </summary>
        public ShimUtilFormulario(Soltenix.Comun.Utils.UtilFormulario instance) : 
                base(instance)
        {
        }
        
        /// <summary>
        /// Cree todas las instancias de esta clase BCL como esta
        /// </summary>
        public static class AllInstances
        {
            
            /// <summary>
            /// Establezca un método stub en CrearObjetoFromNombre(String className)
            /// </summary>
            public static global::Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Utils.UtilFormulario, string, object> CrearObjetoFromNombreString
            {
                [ShimMethodAttribute("CrearObjetoFromNombre", 20)]
                set
                {
                    // A null instance registers the detour for every UtilFormulario object. The
                    // delegate therefore receives the called object as its first argument,
                    // followed by className.
                    ShimRuntime.SetShimPublicInstance((System.Delegate)value, typeof(global::Soltenix.Comun.Utils.UtilFormulario), null, "CrearObjetoFromNombre", typeof(object), new Type[] {
                                typeof(string)});
                }
            }
        }
        
        public static void BehaveAsCurrent()
        {
            // Members of UtilFormulario that have no delegate, including instance methods on
            // unwrapped objects, run their real code.
            Behavior = ShimBehaviors.CurrentProxy;
        }
        
        public static void BehaveAsNotImplemented()
        {
            Behavior = ShimBehaviors.NotImplemented;
        }
        
        public static global::Microsoft.QualityTools.Testing.Fakes.Shims.IShimBehavior Behavior
        {
            set
            {
                ShimBehaviors.AttachToType(typeof(Soltenix.Comun.Utils.UtilFormulario), value);
            }
        }
        
        /// <summary>
        /// Establezca un método stub en UtilFormulario.UtilFormulario()
        /// </summary>
        public static global::Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<global::Soltenix.Comun.Utils.UtilFormulario> Constructor
        {
            [ShimMethodAttribute(".ctor", 20)]
            set
            {
                // The empty Type array selects the parameterless constructor. The delegate runs in
                // place of the constructor body and receives the object being built.
                ShimRuntime.SetShimPublicInstance((System.Delegate)value, typeof(Soltenix.Comun.Utils.UtilFormulario), null, ".ctor", typeof(void), new Type[0]);
            }
        }
        
        /// <summary>
        /// Establezca un método stub en CrearObjetoFromNombre(String className)
        /// </summary>
        public global::Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string, object> CrearObjetoFromNombreString
        {
            [ShimMethodAttribute("CrearObjetoFromNombre", 20)]
            set
            {
                // Uncurrify adapts the delegate, which takes only className, to the instance-first
                // form the runtime expects. Passing this.Instance limits the detour to the wrapped
                // object, unlike the AllInstances setter, which passes null.
                ShimRuntime.SetShimPublicInstance((System.Delegate)FakesExtensions.Uncurrify<Soltenix.Comun.Utils.UtilFormulario, string, object>(value), typeof(Soltenix.Comun.Utils.UtilFormulario), this.Instance, "CrearObjetoFromNombre", typeof(object), new Type[] {
                            typeof(string)});
            }
        }
    }
}
