using System;
using System.Collections.Generic;
using Microsoft.QualityTools.Testing.Fakes;

namespace Soltenix.Comun.Utils.Fakes
{
    /// <summary>Correcciones de compatibilidad (shim) de ClienteWebApi</summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimClassAttribute(typeof(global::Soltenix.Comun.Utils.ClienteWebApi))]
    [global::System.Diagnostics.DebuggerDisplay("Correcciones de compatibilidad (shim) de ClienteWebApi")]
    public class ShimClienteWebApi : global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimBase<global::Soltenix.Comun.Utils.ClienteWebApi> {
        /// <summary>Inicializa una nueva instancia de la clase <see cref="ShimClienteWebApi" />.</summary>
        public ShimClienteWebApi() {
        }
        
        /// <summary>Inicializa una nueva instancia de la clase <see cref="ShimClienteWebApi" /> que especifica una instancia del tipo actual como objetivo.</summary>
        /// <param name="instance">Objeto de instancia utilizado como tipo de destino en llamadas a shim.</param>
        public ShimClienteWebApi(global::Soltenix.Comun.Utils.ClienteWebApi instance) : 
                    base(instance) {
        }
        
        /// <summary>Establece el destino de las llamadas a shim del método <see cref="M:Soltenix.Comun.Utils.ClienteWebApi.BcpPost(System.String,System.Collections.Generic.SortedDictionary{System.String,System.String},System.String,System.String,System.String,System.String,System.String,System.String)" />.</summary>
        public FakesDelegates.Func<System.String, SortedDictionary<System.String, System.String>, System.String, System.String, System.String, System.String, System.String, System.String, System.String> BcpPostStringSortedDictionaryOfStringStringStringStringStringStringStringString {
            // This delegate has no parameter for the target object. It stands for BcpPost on the
            // one instance this shim wraps. Its nine type arguments are the eight parameters in
            // declaration order, followed by the string result.
            [global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("BcpPost", 20)]
            set {
                // Uncurrify turns the delegate into one that takes the ClienteWebApi as its first
                // argument, which is the form the runtime dispatches on. Passing this.Instance
                // limits the detour to that object, so other ClienteWebApi instances keep running
                // the real BcpPost. The detour lasts only for the current ShimsContext and is
                // removed when that context is disposed. The Type array must list the eight
                // parameter types in the same order as the real method, or no overload matches.
                global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicInstance(value.Uncurrify<global::Soltenix.Comun.Utils.ClienteWebApi, System.String, SortedDictionary<System.String, System.String>, System.String, System.String, System.String, System.String, System.String, System.String, System.String>(), typeof(global::Soltenix.Comun.Utils.ClienteWebApi), this.Instance, "BcpPost", typeof(global::System.String), new global::System.Type[] {
                            typeof(global::System.String), 
                            typeof(SortedDictionary<global::System.String, global::System.String>), 
                            typeof(global::System.String), 
                            typeof(global::System.String), 
                            typeof(global::System.String), 
                            typeof(global::System.String), 
                            typeof(global::System.String), 
                            typeof(global::System.String)});
            }
        }
        
        /// <summary>Ajusta su comportamiento actual al de la dependencia actual.  Todas las llamadas a métodos agregados mediante shim se direccionarán a su implementación original.</summary>
        public static void BehaveAsCurrent() {
            // Behavior is attached to the type, not to the wrapped instance. This call therefore
            // affects the unshimmed members of every ClienteWebApi.
            Behavior = global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.CurrentProxy;
        }
        
        /// <summary>Establece el comportamiento predeterminado aplicado por los llamadas a métodos que no estén sujetos a shims mediante una instancia del tipo actual.</summary>
        public static void BehaveAsNotImplemented() {
            // After this call, any ClienteWebApi member with no shim set throws from the Fakes
            // runtime instead of running the real code. A test then fails on a call it did not
            // expect.
            Behavior = global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.NotImplemented;
        }
        
        
        /// <summary>Establece el comportamiento predeterminado aplicado por los llamadas a métodos que no están sujetos a shims mediante una instancia del tipo actual.</summary>
        public static global::Microsoft.QualityTools.Testing.Fakes.Shims.IShimBehavior Behavior {
            set {
                // Only a setter is exposed, so the behavior currently in force cannot be read back
                // through this class.
                global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.AttachToType(typeof(global::Soltenix.Comun.Utils.ClienteWebApi), value);
            }
        }
        
        /// <summary>Devuelve la instancia de Shim vinculada a la instancia de <paramref name="target" />.</summary>
        public ShimClienteWebApi Bind(global::System.IDisposable target) {
            // A null target is rejected before anything is registered, so a failed call leaves no
            // partial binding.
            if ((target == null)) {
                throw new global::System.ArgumentNullException("target");
            }
            // Routes the IDisposable members of the wrapped ClienteWebApi to this shim. Returning
            // this lets a test chain Bind with further setters.
            global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.Bind<global::Soltenix.Comun.Utils.ClienteWebApi, global::Soltenix.Comun.Utils.Fakes.ShimClienteWebApi, global::System.IDisposable>(this, target);
            return this;
        }
        
        /// <summary>Establece el destino de las llamadas a shim del constructor <see cref="M:Soltenix.Comun.Utils.ClienteWebApi.#ctor(System.Int32)" />.</summary>
        public static FakesDelegates.Action<Soltenix.Comun.Utils.ClienteWebApi, System.Int32> ConstructorInt32 {
            // This member is static even though the class is per instance, because no instance
            // exists yet when a constructor runs. Null is passed as the target, so the detour
            // covers every new ClienteWebApi(int). The delegate receives the object under
            // construction as its first argument.
            [global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute(".ctor", 20)]
            set {
                global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Utils.ClienteWebApi), null, ".ctor", typeof(void), new global::System.Type[] {
                            typeof(global::System.Int32)});
            }
        }
        
        /// <summary>Establece el destino de las llamadas a shim del método <see cref="M:Soltenix.Comun.Utils.ClienteWebApi.Dispose" />.</summary>
        public FakesDelegates.Action Dispose {
            // Dispose takes no arguments, which is why the Type array is empty and the return type
            // is void. Only this instance's Dispose is replaced.
            [global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("Dispose", 20)]
            set {
                global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicInstance(value.Uncurrify<global::Soltenix.Comun.Utils.ClienteWebApi>(), typeof(global::Soltenix.Comun.Utils.ClienteWebApi), this.Instance, "Dispose", typeof(void), new global::System.Type[0]);
            }
        }
        
        /// <summary>Establece el destino de las llamadas a shim del método <see cref="M:Soltenix.Comun.Utils.ClienteWebApi.Get(System.String,System.String,System.String[],System.Boolean)" />.</summary>
        public FakesDelegates.Func<System.String, System.String, System.String[], System.Boolean, System.String> GetStringStringStringArrayBoolean {
            // The parameters are string, string, string[] and bool, in that order. The last type
            // argument is the string result.
            [global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("Get", 20)]
            set {
                global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicInstance(value.Uncurrify<global::Soltenix.Comun.Utils.ClienteWebApi, System.String, System.String, System.String[], System.Boolean, System.String>(), typeof(global::Soltenix.Comun.Utils.ClienteWebApi), this.Instance, "Get", typeof(global::System.String), new global::System.Type[] {
                            typeof(global::System.String), 
                            typeof(global::System.String), 
                            typeof(global::System.String[]), 
                            typeof(global::System.Boolean)});
            }
        }
        
        /// <summary>Establece el destino de las llamadas a shim del método <see cref="M:Soltenix.Comun.Utils.ClienteWebApi.Post2``1(System.String,System.String,``0,System.Boolean)" />.</summary>
        [global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("Post2", 20)]
        public void Post2Of1StringStringM0Boolean<T>(FakesDelegates.Func<System.String, System.String, T, System.Boolean, System.String> shim) {
            // The method type argument array holds typeof(T), so the detour is registered for
            // Post2 closed over this T. Calls made with another type argument reach the real
            // method unless they are shimmed separately.
            global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetGenericShimPublicInstance(shim.Uncurrify<global::Soltenix.Comun.Utils.ClienteWebApi, System.String, System.String, T, System.Boolean, System.String>(), typeof(global::Soltenix.Comun.Utils.ClienteWebApi), this.Instance, "Post2", new global::System.Type[] {
                        typeof(T)}, typeof(global::System.String), new global::System.Type[] {
                        typeof(global::System.String), 
                        typeof(global::System.String), 
                        typeof(T), 
                        typeof(global::System.Boolean)});
        }
        
        /// <summary>Establece el destino de las llamadas a shim del método <see cref="M:Soltenix.Comun.Utils.ClienteWebApi.Post``1(System.String,System.String,``0,System.Boolean)" />.</summary>
        [global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("Post", 20)]
        public void PostOf1StringStringM0Boolean<T>(FakesDelegates.Func<System.String, System.String, T, System.Boolean, System.String> shim) {
            // Post and Post2 have identical signatures and are told apart only by the name string.
            // Swapping the names would send each detour to the other method.
            global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetGenericShimPublicInstance(shim.Uncurrify<global::Soltenix.Comun.Utils.ClienteWebApi, System.String, System.String, T, System.Boolean, System.String>(), typeof(global::Soltenix.Comun.Utils.ClienteWebApi), this.Instance, "Post", new global::System.Type[] {
                        typeof(T)}, typeof(global::System.String), new global::System.Type[] {
                        typeof(global::System.String), 
                        typeof(global::System.String), 
                        typeof(T), 
                        typeof(global::System.Boolean)});
        }
        
        /// <summary>Proporciona correcciones de compatibilidad (shims) estáticas para todas las instancias de Soltenix.Comun.Utils.ClienteWebApi .</summary>
        public static class AllInstances {
            
            /// <summary>Establece el destino de las llamadas a shim del método <see cref="M:Soltenix.Comun.Utils.ClienteWebApi.BcpPost(System.String,System.Collections.Generic.SortedDictionary{System.String,System.String},System.String,System.String,System.String,System.String,System.String,System.String)" />.</summary>
            public static FakesDelegates.Func<Soltenix.Comun.Utils.ClienteWebApi, System.String, SortedDictionary<System.String, System.String>, System.String, System.String, System.String, System.String, System.String, System.String, System.String> BcpPostStringSortedDictionaryOfStringStringStringStringStringStringStringString {
                // In AllInstances the delegate takes the ClienteWebApi as its first argument,
                // because one delegate serves every instance and needs to know which one was
                // called.
                [global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("BcpPost", 20)]
                set {
                    // A null target registers the detour for all instances. No Uncurrify is
                    // needed, since the delegate already carries the instance parameter.
                    global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Utils.ClienteWebApi), null, "BcpPost", typeof(global::System.String), new global::System.Type[] {
                                typeof(global::System.String), 
                                typeof(SortedDictionary<global::System.String, global::System.String>), 
                                typeof(global::System.String), 
                                typeof(global::System.String), 
                                typeof(global::System.String), 
                                typeof(global::System.String), 
                                typeof(global::System.String), 
                                typeof(global::System.String)});
                }
            }

            /// <summary>Establece el destino de las llamadas a shim del método <see cref="M:Soltenix.Comun.Utils.ClienteWebApi.Dispose" />.</summary>
            public static FakesDelegates.Action<Soltenix.Comun.Utils.ClienteWebApi> Dispose {
                [global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("Dispose", 20)]
                set {
                    // An empty Type array with a void return selects the parameterless Dispose for
                    // every instance.
                    global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Utils.ClienteWebApi), null, "Dispose", typeof(void), new global::System.Type[0]);
                }
            }
            
            /// <summary>Establece el destino de las llamadas a shim del método <see cref="M:Soltenix.Comun.Utils.ClienteWebApi.Get(System.String,System.String,System.String[],System.Boolean)" />.</summary>
            public static FakesDelegates.Func<Soltenix.Comun.Utils.ClienteWebApi, System.String, System.String, System.String[], System.Boolean, System.String> GetStringStringStringArrayBoolean {
                [global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("Get", 20)]
                set {
                    global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Utils.ClienteWebApi), null, "Get", typeof(global::System.String), new global::System.Type[] {
                                typeof(global::System.String), 
                                typeof(global::System.String), 
                                typeof(global::System.String[]), 
                                typeof(global::System.Boolean)});
                }
            }
            
            /// <summary>Establece el destino de las llamadas a shim del método <see cref="M:Soltenix.Comun.Utils.ClienteWebApi.Post2``1(System.String,System.String,``0,System.Boolean)" />.</summary>
            [global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("Post2", 20)]
            public static void Post2Of1StringStringM0Boolean<T>(FakesDelegates.Func<Soltenix.Comun.Utils.ClienteWebApi, System.String, System.String, T, System.Boolean, System.String> shim) {
                // This is registered for Post2 closed over this T only, on every instance. Other
                // type arguments still run the real code.
                global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetGenericShimPublicInstance(shim, typeof(global::Soltenix.Comun.Utils.ClienteWebApi), null, "Post2", new global::System.Type[] {
                            typeof(T)}, typeof(global::System.String), new global::System.Type[] {
                            typeof(global::System.String), 
                            typeof(global::System.String), 
                            typeof(T), 
                            typeof(global::System.Boolean)});
            }
            
            /// <summary>Establece el destino de las llamadas a shim del método <see cref="M:Soltenix.Comun.Utils.ClienteWebApi.Post``1(System.String,System.String,``0,System.Boolean)" />.</summary>
            [global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("Post", 20)]
            public static void PostOf1StringStringM0Boolean<T>(FakesDelegates.Func<Soltenix.Comun.Utils.ClienteWebApi, System.String, System.String, T, System.Boolean, System.String> shim) {
                global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetGenericShimPublicInstance(shim, typeof(global::Soltenix.Comun.Utils.ClienteWebApi), null, "Post", new global::System.Type[] {
                            typeof(T)}, typeof(global::System.String), new global::System.Type[] {
                            typeof(global::System.String), 
                            typeof(global::System.String), 
                            typeof(T), 
                            typeof(global::System.Boolean)});
            }
        }
    }
}
