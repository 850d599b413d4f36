namespace Soltenix.Comun.Entidad.Fakes
{
    using System;
    using Microsoft.QualityTools.Testing.Fakes.Shims;
    
    
    /// <summary>
    ///Correcciones de compatibilidad (shim) de Resultado
    ///</summary>
    [System.Diagnostics.DebuggerDisplay("Correcciones de compatibilidad (shim) de Resultado")]
    [System.Diagnostics.DebuggerNonUserCode()]
    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimClassAttribute(typeof(global::Soltenix.Comun.Entidad.Resultado))]
    public class ShimResultado : Microsoft.QualityTools.Testing.Fakes.Shims.ShimBase<global::Soltenix.Comun.Entidad.Resultado>
    {
        
        /// <summary>
        /// Detours set through this class take effect only while a ShimsContext is open and are
        /// removed when it is disposed.
        /// </summary>
        public ShimResultado()
        {
        }
        
        /// <summary>
        /// This wraps an existing Resultado, so per-instance detours set through this shim affect
        /// only that object.
        /// </summary>
        public ShimResultado(global::Soltenix.Comun.Entidad.Resultado instance) : 
                base(instance)
        {
        }
        
        /// <summary>
        /// se establece cuándo se debe llamar al comportamiento actual y se muestra en lugar de llamar a <see cref="M:NotImplemented" />.
        /// </summary>
        public static void BehaveAsCurrent()
        {
            // Members without a detour then run the real Resultado code.
            Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.CurrentProxy;
        }
        
        /// <summary>
        /// se establece cuándo se debe llamar a <see cref="M:NotImplemented" /> y se muestra en lugar de llamar al comportamiento actual.
        /// </summary>
        public static void BehaveAsNotImplemented()
        {
            // Members without a detour then throw instead of running the real code.
            Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.NotImplemented;
        }
        
        /// <summary>
        /// se establece cuándo se debe llamar a la corrección, <see cref="M:CallWhereBehaviorIsBeingApplied" /> se llama a <see cref="M:CallWhereBehaviorIsBeingApplied" />.
        /// </summary>
        public static Microsoft.QualityTools.Testing.Fakes.Shims.IShimBehavior Behavior
        {
            set
            {
                // This affects every Resultado member that has no detour of its own, on all
                // instances, not only the one this shim wraps.
                Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.AttachToType(typeof(global::Soltenix.Comun.Entidad.Resultado), value);
            }
        }
        
        /// <summary>
        /// Obtiene o establece el delegado que se debe llamar cuando se crea la instancia de esta clase shim.
        /// </summary>
        public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<global::Soltenix.Comun.Entidad.Resultado> Constructor
        {
            [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute(".ctor", 20)]
            set
            {
                // A null instance and an empty parameter list target the parameterless constructor
                // of every Resultado, and the delegate receives the object being built.
                Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicInstance(((System.Delegate)(value)), typeof(global::Soltenix.Comun.Entidad.Resultado), null, ".ctor", typeof(void), new System.Type[0]);
            }
        }
        
        /// <summary>
        ///Obtiene o establece el delegado con el que se llama a Resultado.Correcto.
        ///</summary>
        public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<bool> CorrectoGet
        {
            [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Correcto", 20)]
            set
            {
                // The delegate takes no instance argument, so Uncurrify adds the Resultado
                // parameter the runtime expects, and registering it with this.Instance limits the
                // detour to the wrapped object only.
                Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicInstance(((System.Delegate)(Microsoft.QualityTools.Testing.Fakes.FakesExtensions.Uncurrify<global::Soltenix.Comun.Entidad.Resultado, bool>(value))), typeof(global::Soltenix.Comun.Entidad.Resultado), this.Instance, "get_Correcto", typeof(bool), new System.Type[0]);
            }
        }
        
        /// <summary>
        ///Obtiene o establece el delegado con el que se llama a Resultado.Correcto.
        ///</summary>
        public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<bool> CorrectoSetBoolean
        {
            [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("set_Correcto", 20)]
            set
            {
                // The name, return type and parameter list pick the method to detour, so they must
                // match set_Correcto: a void return and one bool parameter.
                Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicInstance(((System.Delegate)(Microsoft.QualityTools.Testing.Fakes.FakesExtensions.Uncurrify<global::Soltenix.Comun.Entidad.Resultado, bool>(value))), typeof(global::Soltenix.Comun.Entidad.Resultado), this.Instance, "set_Correcto", typeof(void), new System.Type[] {
                            typeof(bool)});
            }
        }
        
        /// <summary>
        ///Obtiene o establece el delegado con el que se llama a Resultado.DatoAdicional.
        ///</summary>
        public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<object> DatoAdicionalGet
        {
            [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_DatoAdicional", 20)]
            set
            {
                // As with Correcto, the detour covers only the wrapped instance, and the return
                // type is object to match DatoAdicional.
                Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicInstance(((System.Delegate)(Microsoft.QualityTools.Testing.Fakes.FakesExtensions.Uncurrify<global::Soltenix.Comun.Entidad.Resultado, object>(value))), typeof(global::Soltenix.Comun.Entidad.Resultado), this.Instance, "get_DatoAdicional", typeof(object), new System.Type[0]);
            }
        }
        
        /// <summary>
        ///Obtiene o establece el delegado con el que se llama a Resultado.DatoAdicional.
        ///</summary>
        public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<object> DatoAdicionalSetObject
        {
            [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("set_DatoAdicional", 20)]
            set
            {
                // This replaces set_DatoAdicional, which takes one object, for the wrapped
                // instance only. The stored value changes only if the delegate itself stores it.
                Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicInstance(((System.Delegate)(Microsoft.QualityTools.Testing.Fakes.FakesExtensions.Uncurrify<global::Soltenix.Comun.Entidad.Resultado, object>(value))), typeof(global::Soltenix.Comun.Entidad.Resultado), this.Instance, "set_DatoAdicional", typeof(void), new System.Type[] {
                            typeof(object)});
            }
        }
        
        /// <summary>
        /// AllInstances contiene métodos de instancia de delegados
        ///</summary>
        public static class AllInstances
        {
            /// <summary>
            ///Obtiene o establece el delegado con el que se llama a Resultado.Correcto.
            ///</summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Entidad.Resultado, bool> CorrectoGet
            {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Correcto", 20)]
                set
                {
                    // A null instance applies this detour to every Resultado, including objects
                    // created later, so the delegate receives the target object as its first
                    // argument.
                    Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicInstance(((System.Delegate)(value)), typeof(global::Soltenix.Comun.Entidad.Resultado), null, "get_Correcto", typeof(bool), new System.Type[0]);
                }
            }
            
            /// <summary>
            ///Obtiene o establece el delegado con el que se llama a Resultado.Correcto.
            ///</summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<global::Soltenix.Comun.Entidad.Resultado, bool> CorrectoSetBoolean
            {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("set_Correcto", 20)]
                set
                {
                    // Covers every Resultado. The delegate gets the target object first and the
                    // new bool second.
                    Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicInstance(((System.Delegate)(value)), typeof(global::Soltenix.Comun.Entidad.Resultado), null, "set_Correcto", typeof(void), new System.Type[] {
                                typeof(bool)});
                }
            }
            
            /// <summary>
            ///Obtiene o establece el delegado con el que se llama a Resultado.DatoAdicional.
            ///</summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Entidad.Resultado, object> DatoAdicionalGet
            {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_DatoAdicional", 20)]
                set
                {
                    // Covers all instances. The delegate gets the Resultado whose value is being
                    // read.
                    Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicInstance(((System.Delegate)(value)), typeof(global::Soltenix.Comun.Entidad.Resultado), null, "get_DatoAdicional", typeof(object), new System.Type[0]);
                }
            }
            
            /// <summary>
            ///Obtiene o establece el delegado con el que se llama a Resultado.DatoAdicional.
            ///</summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<global::Soltenix.Comun.Entidad.Resultado, object> DatoAdicionalSetObject
            {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("set_DatoAdicional", 20)]
                set
                {
                    Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicInstance(((System.Delegate)(value)), typeof(global::Soltenix.Comun.Entidad.Resultado), null, "set_DatoAdicional", typeof(void), new System.Type[] {
                                typeof(object)});
                }
            }
        }
    }
}
