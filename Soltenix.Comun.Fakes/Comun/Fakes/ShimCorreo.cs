namespace Soltenix.Comun.Comun.Fakes
{
    using System;
    using System.Collections.Generic;
    using Microsoft.QualityTools.Testing.Fakes;
    using Microsoft.QualityTools.Testing.Fakes.Shims;
    
    
    /// <summary>Correcciones de compatibilidad (shim) de Correo</summary>
    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimClassAttribute(typeof(Soltenix.Comun.Comun.Correo))]
    [global::System.Diagnostics.DebuggerDisplayAttribute("Correcciones de compatibilidad (shim) de Correo")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class ShimCorreo : ShimBase<Soltenix.Comun.Comun.Correo>
    {
        /// <summary>Inicializa una nueva instancia de compatibilidad (shim)</summary>
        public ShimCorreo()
        {
        }
        
        /// <summary>Inicializa una nueva instancia de compatibilidad (shim) para la instancia dada</summary>
        public ShimCorreo(Soltenix.Comun.Comun.Correo instance) : 
                base(instance)
        {
        }
        
        /// <summary>Establece el proxy actual como comportamiento de compatibilidad (shim)</summary>
        public static void BehaveAsCurrent()
        {
            Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.CurrentProxy;
        }
        
        /// <summary>Establece el comportamiento no implementado como comportamiento de compatibilidad (shim)</summary>
        public static void BehaveAsNotImplemented()
        {
            // After this, calls to Correo members that have no detour throw instead of running the
            // real code.
            Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.NotImplemented;
        }
        
        /// <summary>Establece el comportamiento del proxy de compatibilidad (shim)</summary>
        public static global::Microsoft.QualityTools.Testing.Fakes.Shims.IShimBehavior Behavior
        {
            set
            {
                // The behavior is attached to the whole type. It governs calls to Correo members
                // that have no detour set, for every instance.
                ShimBehaviors.AttachToType(typeof(Soltenix.Comun.Comun.Correo), value);
            }
        }

        /// <summary>
        /// Reemplaza a <see cref="Soltenix.Comun.Comun.Correo.Correo(string, string)"/> mediante el uso de compatibilidad (shim) de Fakes.
        /// </summary>
        public static global::Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<Soltenix.Comun.Comun.Correo, string, string> 
            ConstructorStringString
        {
            // The member name here must match the ".ctor" name passed to SetShimPublicInstance
            // below.
            [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute(".ctor", 20)]
            set
            {
                // The null instance makes this detour apply to every Correo built while it is
                // active. The delegate receives the object under construction and the two
                // constructor strings.
                ShimRuntime.SetShimPublicInstance(value, typeof(Soltenix.Comun.Comun.Correo), null, ".ctor", typeof(void), 
                    new System.Type[]
                        {
                            typeof(string),
                            typeof(string)}
                    );
            }
        }
        
        /// <summary>
        /// Reemplaza a <see cref="Soltenix.Comun.Comun.Correo.EnviaCorreo(string, string, string, List{string})"/> mediante el uso de compatibilidad (shim) de Fakes.
        /// </summary>
        public global::Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string, string, string, global::System.Collections.Generic.List<string>, bool> 
            EnviaCorreoStringStringStringListOfString
        {
            [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("EnviaCorreo", 20)]
            set
            {
                // Uncurrify turns this receiver-less delegate into one that takes the Correo as
                // its first argument, the form the runtime expects. Passing base.Instance limits
                // the detour to the object this shim wraps, so other Correo objects keep their
                // real EnviaCorreo.
                ShimRuntime.SetShimPublicInstance(value.Uncurrify<Soltenix.Comun.Comun.Correo, string, string, string, global::System.Collections.Generic.List<string>, bool>(), typeof(Soltenix.Comun.Comun.Correo), base.Instance, "EnviaCorreo", typeof(bool), 
                    new System.Type[]
                        {
                            typeof(string),
                            typeof(string),
                            typeof(string),
                            typeof(global::System.Collections.Generic.List<string>)}
                    );
            }
        }
        
        /// <summary>
        /// Reemplaza a <see cref="Soltenix.Comun.Comun.Correo.EnviaCorreo(string, string, string, string, List{string})"/> mediante el uso de compatibilidad (shim) de Fakes.
        /// </summary>
        public global::Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string, string, string, string, global::System.Collections.Generic.List<string>, bool> 
            EnviaCorreoStringStringStringStringListOfString
        {
            [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("EnviaCorreo", 20)]
            set
            {
                // This is the same per-instance wiring as the four-parameter overload. The
                // five-type array is the only thing telling the two EnviaCorreo detours apart.
                ShimRuntime.SetShimPublicInstance(value.Uncurrify<Soltenix.Comun.Comun.Correo, string, string, string, string, global::System.Collections.Generic.List<string>, bool>(), typeof(Soltenix.Comun.Comun.Correo), base.Instance, "EnviaCorreo", typeof(bool), 
                    new System.Type[]
                        {
                            typeof(string),
                            typeof(string),
                            typeof(string),
                            typeof(string),
                            typeof(global::System.Collections.Generic.List<string>)}
                    );
            }
        }
        
        /// <summary>
        /// Define la compatibilidad generada (shim) de todas las instancias del tipo dado.
        /// </summary>
        public static class AllInstances
        {

            /// <summary>
            /// Reemplaza a <see cref="Soltenix.Comun.Comun.Correo.EnviaCorreo(string, string, string, List{string})"/> mediante el uso de compatibilidad (shim) de Fakes.
            /// </summary>
            public static global::Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<Soltenix.Comun.Comun.Correo, string, string, string, global::System.Collections.Generic.List<string>, bool> 
                EnviaCorreoStringStringStringListOfString
            {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("EnviaCorreo", 20)]
                set
                {
                    // The null instance applies this to all Correo objects. The delegate already
                    // takes the receiver explicitly, so it is passed as is with no Uncurrify.
                    ShimRuntime.SetShimPublicInstance(value, typeof(Soltenix.Comun.Comun.Correo), null, "EnviaCorreo", typeof(bool), 
                        new System.Type[]
                            {
                                typeof(string),
                                typeof(string),
                                typeof(string),
                                typeof(global::System.Collections.Generic.List<string>)}
                        );
                }
            }
            
            /// <summary>
            /// Reemplaza a <see cref="Soltenix.Comun.Comun.Correo.EnviaCorreo(string, string, string, string, List{string})"/> mediante el uso de compatibilidad (shim) de Fakes.
            /// </summary>
            public static global::Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<Soltenix.Comun.Comun.Correo, string, string, string, string, global::System.Collections.Generic.List<string>, bool> 
                EnviaCorreoStringStringStringStringListOfString
            {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("EnviaCorreo", 20)]
                set
                {
                    // This is the five-parameter counterpart of the all-instances detour above,
                    // told apart only by its type array.
                    ShimRuntime.SetShimPublicInstance(value, typeof(Soltenix.Comun.Comun.Correo), null, "EnviaCorreo", typeof(bool), 
                        new System.Type[]
                            {
                                typeof(string),
                                typeof(string),
                                typeof(string),
                                typeof(string),
                                typeof(global::System.Collections.Generic.List<string>)}
                        );
                }
            }
        }
    }
}
