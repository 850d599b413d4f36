using System;
using System.Security.Cryptography;
using Microsoft.QualityTools.Testing.Fakes;

namespace Soltenix.Comun.Utils.Fakes
{
    /// <summary>Correcciones de compatibilidad (shim) de Encriptar_Aes_256</summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimClassAttribute(typeof(global::Soltenix.Comun.Utils.Encriptar_Aes_256))]
    [global::System.Diagnostics.DebuggerDisplay("Correcciones de compatibilidad (shim) de Encriptar_Aes_256")]
    public class ShimEncriptar_Aes_256 : global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimBase<global::Soltenix.Comun.Utils.Encriptar_Aes_256> {
        /// <summary>Inicializa una nueva instancia de la clase <see cref="ShimEncriptar_Aes_256" />.</summary>
        public ShimEncriptar_Aes_256() {
        }
        
        /// <summary>Inicializa una nueva instancia de la clase <see cref="ShimEncriptar_Aes_256" /> que especifica una instancia del tipo actual como objetivo.</summary>
        /// <param name="instance">Objeto de instancia utilizado como tipo de destino en llamadas a shim.</param>
        public ShimEncriptar_Aes_256(global::Soltenix.Comun.Utils.Encriptar_Aes_256 instance) : 
                base(instance) {
        }
        
        /// <summary>Ajusta su comportamiento actual al de la dependencia actual.  Todas las llamadas a métodos agregados mediante shim se direccionarán a su implementación original.</summary>
        public static void BehaveAsCurrent() {
            // This applies only to Encriptar_Aes_256 itself. The nested AES, Cesar and Respuesta
            // types each attach their own behavior, so this call does not switch them.
            Behavior = global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.CurrentProxy;
        }
        
        /// <summary>Establece el comportamiento predeterminado aplicado por los llamadas a métodos que no estén sujetos a shims.</summary>
        public static void BehaveAsNotImplemented() {
            // The nested AES, Cesar and Respuesta types keep their own behavior and must be set
            // separately if they should also throw.
            Behavior = global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.NotImplemented;
        }
        
        
        /// <summary>Cambia el comportamiento predeterminado de las llamadas a métodos que no están sujetos a shims.</summary>
        public static global::Microsoft.QualityTools.Testing.Fakes.Shims.IShimBehavior Behavior {
            set {
                global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.AttachToType(typeof(global::Soltenix.Comun.Utils.Encriptar_Aes_256), value);
            }
        }
        
        /// <summary>Establece el destino de las llamadas a shim del constructor <see cref="M:Soltenix.Comun.Utils.Encriptar_Aes_256.#ctor" />.</summary>
        public static FakesDelegates.Action<Soltenix.Comun.Utils.Encriptar_Aes_256> Constructor {
            // Encriptar_Aes_256 exposes only its parameterless constructor as a shim. The member
            // is static with a null target, so it covers every new Encriptar_Aes_256().
            [global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute(".ctor", 20)]
            set {
                // The void return and the empty Type array identify the parameterless constructor.
                global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Utils.Encriptar_Aes_256), null, ".ctor", typeof(void), new global::System.Type[0]);
            }
        }
        
        /// <summary>Correcciones de compatibilidad (shim) de AES</summary>
        [global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimClassAttribute(typeof(global::Soltenix.Comun.Utils.Encriptar_Aes_256.AES))]
        [global::System.Diagnostics.DebuggerDisplay("Correcciones de compatibilidad (shim) de AES")]
        public class ShimAES : global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimBase<global::Soltenix.Comun.Utils.Encriptar_Aes_256.AES> {
            /// <summary>Inicializa una nueva instancia de la clase <see cref="ShimAES" />.</summary>
            public ShimAES() {
            }
            
            /// <summary>Inicializa una nueva instancia de la clase <see cref="ShimAES" /> que especifica una instancia del tipo actual como objetivo.</summary>
            /// <param name="instance">Objeto de instancia utilizado como tipo de destino en llamadas a shim.</param>
            public ShimAES(global::Soltenix.Comun.Utils.Encriptar_Aes_256.AES instance) : 
                    base(instance) {
            }
            
            /// <summary>Ajusta su comportamiento actual al de la dependencia actual.  Todas las llamadas a métodos agregados mediante shim se direccionarán a su implementación original.</summary>
            public static void BehaveAsCurrent() {
                // This covers AES alone. The outer Encriptar_Aes_256 behavior has no effect on
                // this nested type.
                Behavior = global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.CurrentProxy;
            }
            
            /// <summary>Establece el comportamiento predeterminado aplicado por los llamadas a métodos que no estén sujetos a shims.</summary>
            public static void BehaveAsNotImplemented() {
                // Under this behavior, any AES member left unshimmed throws. That includes
                // DefineLlaves, so a test that shims only Cifra must also shim DefineLlaves if the
                // code under test calls it.
                Behavior = global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.NotImplemented;
            }
            
            
            /// <summary>Cambia el comportamiento predeterminado de las llamadas a métodos que no están sujetos a shims.</summary>
            public static global::Microsoft.QualityTools.Testing.Fakes.Shims.IShimBehavior Behavior {
                set {
                    global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.AttachToType(typeof(global::Soltenix.Comun.Utils.Encriptar_Aes_256.AES), value);
                }
            }
            
            /// <summary>Establece el destino de las llamadas a shim del método <see cref="M:Soltenix.Comun.Utils.Encriptar_Aes_256.AES.Cifra(System.String)" />.</summary>
            public FakesDelegates.Func<System.String, Soltenix.Comun.Utils.Encriptar_Aes_256.Respuesta> CifraString {
                // The delegate returns a Respuesta, so a replacement has to supply one. If
                // ShimRespuesta.Constructor is set, it also runs for any Respuesta the replacement
                // creates with new.
                [global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("Cifra", 20)]
                set {
                    // Uncurrify together with this.Instance limits the detour to the wrapped AES
                    // object. Other AES instances keep the real Cifra unless AllInstances is used.
                    global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicInstance(value.Uncurrify<global::Soltenix.Comun.Utils.Encriptar_Aes_256.AES, System.String, global::Soltenix.Comun.Utils.Encriptar_Aes_256.Respuesta>(), typeof(global::Soltenix.Comun.Utils.Encriptar_Aes_256.AES), this.Instance, "Cifra", typeof(global::Soltenix.Comun.Utils.Encriptar_Aes_256.Respuesta), new global::System.Type[] {
                                typeof(global::System.String)});
                }
            }
            
            /// <summary>Establece el destino de las llamadas a shim del constructor <see cref="M:Soltenix.Comun.Utils.Encriptar_Aes_256.AES.#ctor" />.</summary>
            public static FakesDelegates.Action<Soltenix.Comun.Utils.Encriptar_Aes_256.AES> Constructor {
                // The parameterless and four-argument constructors are separate detours. Setting
                // one leaves the other running the real code.
                [global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute(".ctor", 20)]
                set {
                    global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Utils.Encriptar_Aes_256.AES), null, ".ctor", typeof(void), new global::System.Type[0]);
                }
            }
            
            /// <summary>Establece el destino de las llamadas a shim del constructor <see cref="M:Soltenix.Comun.Utils.Encriptar_Aes_256.AES.#ctor(System.Int32,System.Int32,System.Security.Cryptography.PaddingMode,System.Security.Cryptography.CipherMode)" />.</summary>
            public static FakesDelegates.Action<Soltenix.Comun.Utils.Encriptar_Aes_256.AES, System.Int32, System.Int32, System.Security.Cryptography.PaddingMode, System.Security.Cryptography.CipherMode> ConstructorInt32Int32PaddingModeCipherMode {
                [global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute(".ctor", 20)]
                set {
                    // The Type array must follow the order Int32, Int32, PaddingMode, CipherMode.
                    // The last two are the System.Security.Cryptography enums.
                    global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Utils.Encriptar_Aes_256.AES), null, ".ctor", typeof(void), new global::System.Type[] {
                                typeof(global::System.Int32), 
                                typeof(global::System.Int32), 
                                typeof(global::System.Security.Cryptography.PaddingMode), 
                                typeof(global::System.Security.Cryptography.CipherMode)});
                }
            }
            
            /// <summary>Establece el destino de las llamadas a shim del método <see cref="M:Soltenix.Comun.Utils.Encriptar_Aes_256.AES.DefineLlaves(System.String,System.String)" />.</summary>
            public FakesDelegates.Action<System.String, System.String> DefineLlavesStringString {
                // The delegate takes two strings and returns nothing. While it is set, nothing the
                // real DefineLlaves does happens on this instance.
                [global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("DefineLlaves", 20)]
                set {
                    global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicInstance(value.Uncurrify<global::Soltenix.Comun.Utils.Encriptar_Aes_256.AES, System.String, System.String>(), typeof(global::Soltenix.Comun.Utils.Encriptar_Aes_256.AES), this.Instance, "DefineLlaves", typeof(void), new global::System.Type[] {
                                typeof(global::System.String), 
                                typeof(global::System.String)});
                }
            }
            
            /// <summary>Establece el destino de las llamadas a shim del método <see cref="M:Soltenix.Comun.Utils.Encriptar_Aes_256.AES.Descifra(System.String)" />.</summary>
            public FakesDelegates.Func<System.String, Soltenix.Comun.Utils.Encriptar_Aes_256.Respuesta> DescifraString {
                // Cifra and Descifra are registered separately. Shimming only one lets a test mix
                // a replaced result with a real one in the same round trip.
                [global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("Descifra", 20)]
                set {
                    global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicInstance(value.Uncurrify<global::Soltenix.Comun.Utils.Encriptar_Aes_256.AES, System.String, global::Soltenix.Comun.Utils.Encriptar_Aes_256.Respuesta>(), typeof(global::Soltenix.Comun.Utils.Encriptar_Aes_256.AES), this.Instance, "Descifra", typeof(global::Soltenix.Comun.Utils.Encriptar_Aes_256.Respuesta), new global::System.Type[] {
                                typeof(global::System.String)});
                }
            }
            
            /// <summary>Proporciona correcciones de compatibilidad (shims) estáticas para todas las instancias de Soltenix.Comun.Utils.Encriptar_Aes_256.AES .</summary>
            public static class AllInstances {
                
                /// <summary>Establece el destino de las llamadas a shim del método <see cref="M:Soltenix.Comun.Utils.Encriptar_Aes_256.AES.Cifra(System.String)" />.</summary>
                public static FakesDelegates.Func<Soltenix.Comun.Utils.Encriptar_Aes_256.AES, System.String, Soltenix.Comun.Utils.Encriptar_Aes_256.Respuesta> CifraString {
                    // The AllInstances delegates take the AES object first, because one delegate
                    // answers for every instance.
                    [global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("Cifra", 20)]
                    set {
                        // A null target registers the detour for every AES, including instances
                        // created after this line runs within the same ShimsContext.
                        global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Utils.Encriptar_Aes_256.AES), null, "Cifra", typeof(global::Soltenix.Comun.Utils.Encriptar_Aes_256.Respuesta), new global::System.Type[] {
                                    typeof(global::System.String)});
                    }
                }

                /// <summary>Establece el destino de las llamadas a shim del método <see cref="M:Soltenix.Comun.Utils.Encriptar_Aes_256.AES.DefineLlaves(System.String,System.String)" />.</summary>
                public static FakesDelegates.Action<Soltenix.Comun.Utils.Encriptar_Aes_256.AES, System.String, System.String> DefineLlavesStringString {
                    [global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("DefineLlaves", 20)]
                    set {
                        // Two string parameters with a void return select DefineLlaves on every
                        // AES instance.
                        global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Utils.Encriptar_Aes_256.AES), null, "DefineLlaves", typeof(void), new global::System.Type[] {
                                    typeof(global::System.String), 
                                    typeof(global::System.String)});
                    }
                }
                
                /// <summary>Establece el destino de las llamadas a shim del método <see cref="M:Soltenix.Comun.Utils.Encriptar_Aes_256.AES.Descifra(System.String)" />.</summary>
                public static FakesDelegates.Func<Soltenix.Comun.Utils.Encriptar_Aes_256.AES, System.String, Soltenix.Comun.Utils.Encriptar_Aes_256.Respuesta> DescifraString {
                    [global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("Descifra", 20)]
                    set {
                        // Descifra is replaced for every AES, independently of Cifra.
                        global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Utils.Encriptar_Aes_256.AES), null, "Descifra", typeof(global::Soltenix.Comun.Utils.Encriptar_Aes_256.Respuesta), new global::System.Type[] {
                                    typeof(global::System.String)});
                    }
                }
            }
        }
        
        /// <summary>Correcciones de compatibilidad (shim) de Cesar</summary>
        [global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimClassAttribute(typeof(global::Soltenix.Comun.Utils.Encriptar_Aes_256.Cesar))]
        [global::System.Diagnostics.DebuggerDisplay("Correcciones de compatibilidad (shim) de Cesar")]
        public class ShimCesar : global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimBase<global::Soltenix.Comun.Utils.Encriptar_Aes_256.Cesar> {
            /// <summary>Inicializa una nueva instancia de la clase <see cref="ShimCesar" />.</summary>
            public ShimCesar() {
            }
            
            /// <summary>Inicializa una nueva instancia de la clase <see cref="ShimCesar" /> que especifica una instancia del tipo actual como objetivo.</summary>
            /// <param name="instance">Objeto de instancia utilizado como tipo de destino en llamadas a shim.</param>
            public ShimCesar(global::Soltenix.Comun.Utils.Encriptar_Aes_256.Cesar instance) : 
                    base(instance) {
            }
            
            /// <summary>Ajusta su comportamiento actual al de la dependencia actual.  Todas las llamadas a métodos agregados mediante shim se direccionarán a su implementación original.</summary>
            public static void BehaveAsCurrent() {
                // This covers Cesar alone. AES and the outer type keep whatever behavior they
                // already had.
                Behavior = global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.CurrentProxy;
            }
            
            /// <summary>Establece el comportamiento predeterminado aplicado por los llamadas a métodos que no estén sujetos a shims.</summary>
            public static void BehaveAsNotImplemented() {
                // Under this behavior, Cesar members without a shim throw instead of running the
                // real code.
                Behavior = global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.NotImplemented;
            }
            
            
            /// <summary>Cambia el comportamiento predeterminado de las llamadas a métodos que no están sujetos a shims.</summary>
            public static global::Microsoft.QualityTools.Testing.Fakes.Shims.IShimBehavior Behavior {
                set {
                    global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.AttachToType(typeof(global::Soltenix.Comun.Utils.Encriptar_Aes_256.Cesar), value);
                }
            }
            
            /// <summary>Establece el destino de las llamadas a shim del método <see cref="M:Soltenix.Comun.Utils.Encriptar_Aes_256.Cesar.Cifra(System.String)" />.</summary>
            public FakesDelegates.Func<System.String, Soltenix.Comun.Utils.Encriptar_Aes_256.Respuesta> CifraString {
                // The return type is the same Respuesta used by AES, so one
                // ShimRespuesta.Constructor setting affects the objects that replacements for both
                // ciphers create.
                [global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("Cifra", 20)]
                set {
                    // Only the wrapped Cesar object is redirected, because this.Instance is passed
                    // as the target.
                    global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicInstance(value.Uncurrify<global::Soltenix.Comun.Utils.Encriptar_Aes_256.Cesar, System.String, global::Soltenix.Comun.Utils.Encriptar_Aes_256.Respuesta>(), typeof(global::Soltenix.Comun.Utils.Encriptar_Aes_256.Cesar), this.Instance, "Cifra", typeof(global::Soltenix.Comun.Utils.Encriptar_Aes_256.Respuesta), new global::System.Type[] {
                                typeof(global::System.String)});
                }
            }
            
            /// <summary>Establece el destino de las llamadas a shim del constructor <see cref="M:Soltenix.Comun.Utils.Encriptar_Aes_256.Cesar.#ctor" />.</summary>
            public static FakesDelegates.Action<Soltenix.Comun.Utils.Encriptar_Aes_256.Cesar> Constructor {
                // The parameterless and Int32 constructors are separate detours. Setting one
                // leaves the other running the real code.
                [global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute(".ctor", 20)]
                set {
                    global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Utils.Encriptar_Aes_256.Cesar), null, ".ctor", typeof(void), new global::System.Type[0]);
                }
            }
            
            /// <summary>Establece el destino de las llamadas a shim del constructor <see cref="M:Soltenix.Comun.Utils.Encriptar_Aes_256.Cesar.#ctor(System.Int32)" />.</summary>
            public static FakesDelegates.Action<Soltenix.Comun.Utils.Encriptar_Aes_256.Cesar, System.Int32> ConstructorInt32 {
                [global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute(".ctor", 20)]
                set {
                    // The single Int32 in the Type array is what distinguishes this overload from
                    // the parameterless one.
                    global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Utils.Encriptar_Aes_256.Cesar), null, ".ctor", typeof(void), new global::System.Type[] {
                                typeof(global::System.Int32)});
                }
            }
            
            /// <summary>Establece el destino de las llamadas a shim del método <see cref="M:Soltenix.Comun.Utils.Encriptar_Aes_256.Cesar.Descifra(System.String)" />.</summary>
            public FakesDelegates.Func<System.String, Soltenix.Comun.Utils.Encriptar_Aes_256.Respuesta> DescifraString {
                [global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("Descifra", 20)]
                set {
                    // Descifra is registered on its own. Shimming Cifra alone leaves Descifra real
                    // for this instance.
                    global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicInstance(value.Uncurrify<global::Soltenix.Comun.Utils.Encriptar_Aes_256.Cesar, System.String, global::Soltenix.Comun.Utils.Encriptar_Aes_256.Respuesta>(), typeof(global::Soltenix.Comun.Utils.Encriptar_Aes_256.Cesar), this.Instance, "Descifra", typeof(global::Soltenix.Comun.Utils.Encriptar_Aes_256.Respuesta), new global::System.Type[] {
                                typeof(global::System.String)});
                }
            }
            
            /// <summary>Proporciona correcciones de compatibilidad (shims) estáticas para todas las instancias de Soltenix.Comun.Utils.Encriptar_Aes_256.Cesar .</summary>
            public static class AllInstances {
                
                /// <summary>Establece el destino de las llamadas a shim del método <see cref="M:Soltenix.Comun.Utils.Encriptar_Aes_256.Cesar.Cifra(System.String)" />.</summary>
                public static FakesDelegates.Func<Soltenix.Comun.Utils.Encriptar_Aes_256.Cesar, System.String, Soltenix.Comun.Utils.Encriptar_Aes_256.Respuesta> CifraString {
                    // The delegate takes the Cesar first, because one delegate answers for every
                    // instance.
                    [global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("Cifra", 20)]
                    set {
                        // A null target means every Cesar instance in the current ShimsContext
                        // uses this Cifra.
                        global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Utils.Encriptar_Aes_256.Cesar), null, "Cifra", typeof(global::Soltenix.Comun.Utils.Encriptar_Aes_256.Respuesta), new global::System.Type[] {
                                    typeof(global::System.String)});
                    }
                }
                
                /// <summary>Establece el destino de las llamadas a shim del método <see cref="M:Soltenix.Comun.Utils.Encriptar_Aes_256.Cesar.Descifra(System.String)" />.</summary>
                public static FakesDelegates.Func<Soltenix.Comun.Utils.Encriptar_Aes_256.Cesar, System.String, Soltenix.Comun.Utils.Encriptar_Aes_256.Respuesta> DescifraString {
                    [global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("Descifra", 20)]
                    set {
                        // Descifra is replaced for every Cesar instance, independently of Cifra.
                        global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Utils.Encriptar_Aes_256.Cesar), null, "Descifra", typeof(global::Soltenix.Comun.Utils.Encriptar_Aes_256.Respuesta), new global::System.Type[] {
                                    typeof(global::System.String)});
                    }
                }
            }
        }
        
        /// <summary>Correcciones de compatibilidad (shim) de Respuesta</summary>
        [global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimClassAttribute(typeof(global::Soltenix.Comun.Utils.Encriptar_Aes_256.Respuesta))]
        [global::System.Diagnostics.DebuggerDisplay("Correcciones de compatibilidad (shim) de Respuesta")]
        public class ShimRespuesta : global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimBase<global::Soltenix.Comun.Utils.Encriptar_Aes_256.Respuesta> {
            /// <summary>Inicializa una nueva instancia de la clase <see cref="ShimRespuesta" />.</summary>
            public ShimRespuesta() {
            }
            
            /// <summary>Inicializa una nueva instancia de la clase <see cref="ShimRespuesta" /> que especifica una instancia del tipo actual como objetivo.</summary>
            /// <param name="instance">Objeto de instancia utilizado como tipo de destino en llamadas a shim.</param>
            public ShimRespuesta(global::Soltenix.Comun.Utils.Encriptar_Aes_256.Respuesta instance) : 
                    base(instance) {
            }
            
            /// <summary>Ajusta su comportamiento actual al de la dependencia actual.  Todas las llamadas a métodos agregados mediante shim se direccionarán a su implementación original.</summary>
            public static void BehaveAsCurrent() {
                // This covers Respuesta alone. Only its constructor is exposed as a shim, so its
                // other members can be controlled only through this behavior.
                Behavior = global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.CurrentProxy;
            }
            
            /// <summary>Establece el comportamiento predeterminado aplicado por los llamadas a métodos que no estén sujetos a shims.</summary>
            public static void BehaveAsNotImplemented() {
                // Under this behavior, every Respuesta member without a shim throws, whichever
                // cipher produced the object.
                Behavior = global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.NotImplemented;
            }
            
            
            /// <summary>Cambia el comportamiento predeterminado de las llamadas a métodos que no están sujetos a shims.</summary>
            public static global::Microsoft.QualityTools.Testing.Fakes.Shims.IShimBehavior Behavior {
                set {
                    global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.AttachToType(typeof(global::Soltenix.Comun.Utils.Encriptar_Aes_256.Respuesta), value);
                }
            }
            
            /// <summary>Establece el destino de las llamadas a shim del constructor <see cref="M:Soltenix.Comun.Utils.Encriptar_Aes_256.Respuesta.#ctor" />.</summary>
            public static FakesDelegates.Action<Soltenix.Comun.Utils.Encriptar_Aes_256.Respuesta> Constructor {
                // The member is static with a null target, so the delegate runs for every new
                // Respuesta() and receives the object being built as its argument.
                [global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute(".ctor", 20)]
                set {
                    // The void return and the empty Type array identify the parameterless
                    // constructor.
                    global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Utils.Encriptar_Aes_256.Respuesta), null, ".ctor", typeof(void), new global::System.Type[0]);
                }
            }
        }
    }
}
