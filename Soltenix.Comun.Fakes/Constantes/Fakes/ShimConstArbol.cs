/*
 * Lets tests built on Microsoft Fakes replace, at run time, the members of ConstArbol and of each
 * form type nested in it, while a ShimsContext is open. ShimConstArbol is never instantiated and
 * only sets a fallback behavior for ConstArbol itself. Each nested shim class follows the same
 * pattern. It sets a type-wide fallback behavior, sets a detour for the type's parameterless
 * constructor, and sets instance-scoped and AllInstances detours for the LabelFormulario and
 * Titulo getters. Every setter hands a delegate, a target type, an optional target object and a
 * method signature to ShimRuntime. The runtime then routes calls to that member through the
 * delegate until the context is disposed.
 */
namespace Soltenix.Comun.Constantes.Fakes {
    using System;
    using System.Runtime.CompilerServices;
    using Microsoft.QualityTools.Testing.Fakes;
    using Microsoft.QualityTools.Testing.Fakes.Instances;
    using Microsoft.QualityTools.Testing.Fakes.Stubs;
    using Microsoft.QualityTools.Testing.Fakes.Shims;
    
    
    /// <summary>
    /// Correcciones de compatibilidad (shim) de ConstArbol
    /// </summary>
    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimClassAttribute(typeof(global::Soltenix.Comun.Constantes.ConstArbol))]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Diagnostics.DebuggerDisplay("Correcciones de compatibilidad (shim) de ConstArbol")]
    public sealed class ShimConstArbol : ShimBase {
        
        /// <summary>
        /// The constructor is private and only passes typeof(ConstArbol) to ShimBase, so no code
        /// outside this class can create one. Tests reach ConstArbol only through the static
        /// members below and through the nested shim types.
        /// </summary>
        private ShimConstArbol() : 
                base(typeof(global::Soltenix.Comun.Constantes.ConstArbol)) {
        }
        
        /// <summary>
        /// Define el comportamiento del shim en los métodos no administrados y no implementados.
        /// </summary>
        public static void BehaveAsCurrent() {
            // CurrentProxy lets any ConstArbol member that has no detour run its real code. The
            // assignment goes through the Behavior setter, so it ends in the same AttachToType
            // call as any other behavior.
            ShimConstArbol.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.CurrentProxy;
        }
        
        /// <summary>
        /// Define el comportamiento del shim en los métodos no administrados y no implementados.
        /// </summary>
        public static void BehaveAsNotImplemented() {
            // With NotImplemented, a call to a ConstArbol member that the test did not detour
            // throws ShimNotImplementedException. A test then fails at the first call it did not
            // plan for, instead of silently running production code.
            ShimConstArbol.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.NotImplemented;
        }
        
        /// <summary>
        /// This property is write-only, so a test cannot read back which behavior is in force. Each
        /// assignment, including those made by the two helper methods, replaces the previous one
        /// for this type.
        /// </summary>
        public static IShimBehavior Behavior {
            set {
                // The behavior is attached to typeof(ConstArbol) alone. Each nested shim class
                // below attaches behavior to its own nested type through its own Behavior setter,
                // so nothing shown here carries this setting over to them.
                ShimBehaviors.AttachToType(typeof(global::Soltenix.Comun.Constantes.ConstArbol), value);
            }
        }
        
        /// <summary>
        /// Correcciones de compatibilidad (shim) de FormArbolAliasImpresora
        /// </summary>
        [Microsoft.QualityTools.Testing.Fakes.Shims.ShimClassAttribute(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolAliasImpresora))]
        [global::System.Diagnostics.DebuggerDisplay("Correcciones de compatibilidad (shim) de FormArbolAliasImpresora")]
        public class ShimFormArbolAliasImpresora : ShimBase<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolAliasImpresora> {
            
            /// <summary>
            /// Use this constructor when a test needs a fresh FormArbolAliasImpresora. Per-object
            /// detours assigned on the shim then affect only that new object, which is reached
            /// through Instance.
            /// </summary>
            public ShimFormArbolAliasImpresora() {
            }
            
            /// <summary>
            /// Wraps an object that already exists, usually the one a Constructor detour receives.
            /// LabelFormularioGet and TituloGet set on this shim are then scoped to that object and
            /// leave other FormArbolAliasImpresora objects alone.
            /// </summary>
            public ShimFormArbolAliasImpresora(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolAliasImpresora instance) : 
                    base(instance) {
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsCurrent() {
                // After this call, reading Titulo on a FormArbolAliasImpresora that has no
                // TituloGet detour returns whatever the real getter computes.
                ShimFormArbolAliasImpresora.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.CurrentProxy;
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsNotImplemented() {
                // After this call, reading LabelFormulario on an object that nobody detoured
                // throws, instead of returning the real text.
                ShimFormArbolAliasImpresora.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.NotImplemented;
            }
            
            /// <summary>
            /// Both helper methods above only assign this setter. Tests may also pass any other
            /// IShimBehavior directly.
            /// </summary>
            public static IShimBehavior Behavior {
                set {
                    // The target is the nested FormArbolAliasImpresora type, not the enclosing
                    // ConstArbol. A behavior set on ShimConstArbol therefore does not replace this
                    // one.
                    ShimBehaviors.AttachToType(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolAliasImpresora), value);
                }
            }
            
            /// <summary>
            /// Static detour for the parameterless constructor of FormArbolAliasImpresora. The
            /// delegate receives each object as it is being constructed, so a test can wrap it with
            /// the instance constructor above and set getters on it.
            /// </summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolAliasImpresora> Constructor {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute(".ctor", 20)]
                set {
                    // A null target makes the registration type-wide. The empty Type[] together
                    // with typeof(void) selects only the constructor that takes no arguments.
                    ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolAliasImpresora), null, ".ctor", typeof(void), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// Per-object detour for the LabelFormulario getter. Assign a function with no
            /// parameters that returns the string the test wants.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> LabelFormularioGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                set {
                    // Uncurrify adapts the parameterless delegate to the instance-taking shape the
                    // runtime calls. Passing base.Instance limits the detour to the wrapped
                    // object. Example: shim.LabelFormularioGet = () => "A" makes shim.Instance
                    // report "A" while other objects keep their own value.
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolAliasImpresora), base.Instance, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// Per-object detour for Titulo. It works the same way as LabelFormularioGet, but is
            /// keyed to the get_Titulo method name.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> TituloGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                set {
                    // typeof(string) and the empty Type[] describe a getter with no parameters
                    // that returns string. These must match the real get_Titulo for the runtime to
                    // bind the detour.
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolAliasImpresora), base.Instance, "get_Titulo", typeof(string), new global::System.Type[0]);
                }
            }

            /// <summary>
            /// Static detours placed here cover every FormArbolAliasImpresora, including objects
            /// that the code under test creates and the test never holds.
            /// </summary>
            public static class AllInstances {
                
                /// <summary>
                /// The delegate's first parameter is the object whose LabelFormulario was read, so
                /// one function can answer differently for each object.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolAliasImpresora, string> LabelFormularioGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                    set {
                        // No Uncurrify is needed here because the delegate already takes the
                        // instance. The null target makes the detour apply to every object of the
                        // type.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolAliasImpresora), null, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                    }
                }
                
                /// <summary>
                /// Example: AllInstances.TituloGet = f =&gt; "T" makes every
                /// FormArbolAliasImpresora report "T" as its Titulo while the context lasts.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolAliasImpresora, string> TituloGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                    set {
                        // This is the same get_Titulo signature used by the per-object setter
                        // above, but with a null target, so it is registered for the whole type.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolAliasImpresora), null, "get_Titulo", typeof(string), new global::System.Type[0]);
                    }
                }
            }
        }
        
        /// <summary>
        /// Correcciones de compatibilidad (shim) de FormArbolCliente
        /// </summary>
        [Microsoft.QualityTools.Testing.Fakes.Shims.ShimClassAttribute(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolCliente))]
        [global::System.Diagnostics.DebuggerDisplay("Correcciones de compatibilidad (shim) de FormArbolCliente")]
        public class ShimFormArbolCliente : ShimBase<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolCliente> {
            
            /// <summary>
            /// Creates a fresh FormArbolCliente for the test, reachable through Instance. Detours
            /// assigned on this shim apply to that object only.
            /// </summary>
            public ShimFormArbolCliente() {
            }
            
            /// <summary>
            /// Binds the shim to a FormArbolCliente that some other code created. Inside a
            /// Constructor detour this is how a test attaches getters to each new object.
            /// </summary>
            public ShimFormArbolCliente(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolCliente instance) : 
                    base(instance) {
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsCurrent() {
                // CurrentProxy makes FormArbolCliente members that have no detour run normally.
                // This suits tests that replace only LabelFormulario or Titulo.
                ShimFormArbolCliente.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.CurrentProxy;
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsNotImplemented() {
                // NotImplemented makes any undetoured FormArbolCliente member throw when called,
                // which exposes calls the test did not expect.
                ShimFormArbolCliente.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.NotImplemented;
            }
            
            /// <summary>
            /// Write-only. The last value assigned decides how undetoured FormArbolCliente members
            /// behave.
            /// </summary>
            public static IShimBehavior Behavior {
                set {
                    // AttachToType records the behavior against typeof(FormArbolCliente) only. The
                    // other nested form types each keep their own setting.
                    ShimBehaviors.AttachToType(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolCliente), value);
                }
            }
            
            /// <summary>
            /// Runs the assigned action whenever a FormArbolCliente is built through its
            /// parameterless constructor. The object being built is passed in.
            /// </summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolCliente> Constructor {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute(".ctor", 20)]
                set {
                    // A null instance together with an empty parameter list registers the detour
                    // for every parameterless construction of FormArbolCliente.
                    ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolCliente), null, ".ctor", typeof(void), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// Assigns a LabelFormulario answer for the single object this shim wraps.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> LabelFormularioGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                set {
                    // base.Instance is the object given to the constructor, or the fresh one made
                    // by the default constructor. The detour is keyed to it, and Uncurrify
                    // supplies the instance parameter that the runtime passes.
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolCliente), base.Instance, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// Assigns a Titulo answer for the single wrapped FormArbolCliente. Other objects keep
            /// the real getter or the type's behavior.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> TituloGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                set {
                    // Example: after shim.TituloGet = () => "C", shim.Instance.Titulo returns "C"
                    // without running the real getter.
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolCliente), base.Instance, "get_Titulo", typeof(string), new global::System.Type[0]);
                }
            }

            /// <summary>
            /// Type-wide detours for FormArbolCliente. Each delegate receives the object being read
            /// as its argument.
            /// </summary>
            public static class AllInstances {
                
                /// <summary>
                /// Applies to every FormArbolCliente. The argument lets the delegate inspect which
                /// object's LabelFormulario was requested.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolCliente, string> LabelFormularioGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                    set {
                        // This registration carries no target object, so it is bound to the type
                        // rather than to any single object.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolCliente), null, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                    }
                }
                
                /// <summary>
                /// Type-wide replacement for Titulo. For example, f =&gt; "C" makes every
                /// FormArbolCliente report "C".
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolCliente, string> TituloGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                    set {
                        // The delegate is passed through unchanged, because its
                        // Func<FormArbolCliente, string> shape already includes the instance.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolCliente), null, "get_Titulo", typeof(string), new global::System.Type[0]);
                    }
                }
            }
        }
        
        /// <summary>
        /// Correcciones de compatibilidad (shim) de FormArbolDescuentos
        /// </summary>
        [Microsoft.QualityTools.Testing.Fakes.Shims.ShimClassAttribute(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolDescuentos))]
        [global::System.Diagnostics.DebuggerDisplay("Correcciones de compatibilidad (shim) de FormArbolDescuentos")]
        public class ShimFormArbolDescuentos : ShimBase<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolDescuentos> {
            
            /// <summary>
            /// Gives the test a new FormArbolDescuentos through Instance. Per-object detours set
            /// here do not touch any other FormArbolDescuentos.
            /// </summary>
            public ShimFormArbolDescuentos() {
            }
            
            /// <summary>
            /// Use this form with an object already in hand, such as the one a Constructor detour
            /// receives.
            /// </summary>
            public ShimFormArbolDescuentos(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolDescuentos instance) : 
                    base(instance) {
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsCurrent() {
                // Switches undetoured FormArbolDescuentos members back to their real
                // implementations.
                ShimFormArbolDescuentos.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.CurrentProxy;
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsNotImplemented() {
                // Switches undetoured FormArbolDescuentos members to throwing
                // ShimNotImplementedException.
                ShimFormArbolDescuentos.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.NotImplemented;
            }
            
            /// <summary>
            /// Setter only. Assigning it again later replaces the earlier behavior for this type.
            /// </summary>
            public static IShimBehavior Behavior {
                set {
                    // The behavior is bound to typeof(FormArbolDescuentos) and not to the
                    // enclosing class.
                    ShimBehaviors.AttachToType(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolDescuentos), value);
                }
            }
            
            /// <summary>
            /// Detours every parameterless construction of FormArbolDescuentos. The action receives
            /// the object under construction.
            /// </summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolDescuentos> Constructor {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute(".ctor", 20)]
                set {
                    // The name ".ctor", the void return and the empty Type[] pick the constructor
                    // with no parameters. The null target makes the detour apply to every object.
                    ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolDescuentos), null, ".ctor", typeof(void), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// A per-object LabelFormulario answer for the wrapped FormArbolDescuentos.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> LabelFormularioGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                set {
                    // Uncurrify adds the instance parameter the runtime passes. base.Instance
                    // restricts the detour, so only this shim's object is affected.
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolDescuentos), base.Instance, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// A per-object Titulo answer for the wrapped FormArbolDescuentos.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> TituloGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                set {
                    // Scoped by base.Instance. For example, two shims of FormArbolDescuentos can
                    // each return a different Titulo.
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolDescuentos), base.Instance, "get_Titulo", typeof(string), new global::System.Type[0]);
                }
            }

            /// <summary>
            /// Holds the detours that cover all FormArbolDescuentos objects at once.
            /// </summary>
            public static class AllInstances {
                
                /// <summary>
                /// Every FormArbolDescuentos, including ones created inside the code under test,
                /// answers LabelFormulario through this delegate.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolDescuentos, string> LabelFormularioGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                    set {
                        // The null target is what makes this registration type-wide instead of
                        // bound to a single object.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolDescuentos), null, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                    }
                }
                
                /// <summary>
                /// Type-wide Titulo detour. The delegate gets the object being read.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolDescuentos, string> TituloGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                    set {
                        // This registration uses the same get_Titulo signature as the per-object
                        // setter above.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolDescuentos), null, "get_Titulo", typeof(string), new global::System.Type[0]);
                    }
                }
            }
        }
        
        /// <summary>
        /// Correcciones de compatibilidad (shim) de FormArbolInsumos
        /// </summary>
        [Microsoft.QualityTools.Testing.Fakes.Shims.ShimClassAttribute(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolInsumos))]
        [global::System.Diagnostics.DebuggerDisplay("Correcciones de compatibilidad (shim) de FormArbolInsumos")]
        public class ShimFormArbolInsumos : ShimBase<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolInsumos> {
            
            /// <summary>
            /// Produces a fresh FormArbolInsumos for the test, held in Instance, to which the
            /// detours below can be scoped.
            /// </summary>
            public ShimFormArbolInsumos() {
            }
            
            /// <summary>
            /// Wraps an existing FormArbolInsumos so that the per-object setters below target that
            /// object.
            /// </summary>
            public ShimFormArbolInsumos(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolInsumos instance) : 
                    base(instance) {
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsCurrent() {
                // Lets FormArbolInsumos members without a detour run their own code.
                ShimFormArbolInsumos.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.CurrentProxy;
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsNotImplemented() {
                // Makes FormArbolInsumos members without a detour throw, so a test sees every call
                // it did not prepare for.
                ShimFormArbolInsumos.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.NotImplemented;
            }
            
            /// <summary>
            /// The helper methods above are shorthands for assigning this setter.
            /// </summary>
            public static IShimBehavior Behavior {
                set {
                    // Attaches the fallback behavior to typeof(FormArbolInsumos). It affects only
                    // members that have no detour.
                    ShimBehaviors.AttachToType(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolInsumos), value);
                }
            }
            
            /// <summary>
            /// Intercepts the parameterless constructor of FormArbolInsumos for every new object
            /// while the ShimsContext is open.
            /// </summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolInsumos> Constructor {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute(".ctor", 20)]
                set {
                    // The empty parameter array means constructors of FormArbolInsumos that take
                    // arguments are not covered by this detour.
                    ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolInsumos), null, ".ctor", typeof(void), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// Sets a LabelFormulario value for the one object this shim wraps.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> LabelFormularioGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                set {
                    // The detour is tied to base.Instance. Reading LabelFormulario on a different
                    // FormArbolInsumos does not reach this delegate.
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolInsumos), base.Instance, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// Sets a Titulo value for the one wrapped FormArbolInsumos.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> TituloGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                set {
                    // Example: shim.TituloGet = () => "I" returns "I" for shim.Instance only.
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolInsumos), base.Instance, "get_Titulo", typeof(string), new global::System.Type[0]);
                }
            }

            /// <summary>
            /// Static holder for detours that span every FormArbolInsumos.
            /// </summary>
            public static class AllInstances {
                
                /// <summary>
                /// The function receives the FormArbolInsumos being read and returns its
                /// LabelFormulario for the test.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolInsumos, string> LabelFormularioGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                    set {
                        // The delegate is registered as given, with no target object, so it covers
                        // the type.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolInsumos), null, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                    }
                }
                
                /// <summary>
                /// The function receives the FormArbolInsumos being read and returns its Titulo.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolInsumos, string> TituloGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                    set {
                        // A type-wide registration for get_Titulo, a getter with no parameters
                        // that returns string.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolInsumos), null, "get_Titulo", typeof(string), new global::System.Type[0]);
                    }
                }
            }
        }
        
        /// <summary>
        /// Correcciones de compatibilidad (shim) de FormArbolMotivo
        /// </summary>
        [Microsoft.QualityTools.Testing.Fakes.Shims.ShimClassAttribute(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolMotivo))]
        [global::System.Diagnostics.DebuggerDisplay("Correcciones de compatibilidad (shim) de FormArbolMotivo")]
        public class ShimFormArbolMotivo : ShimBase<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolMotivo> {
            
            /// <summary>
            /// Fresh FormArbolMotivo for the test. Pair it with the per-object setters below.
            /// </summary>
            public ShimFormArbolMotivo() {
            }
            
            /// <summary>
            /// Wraps a FormArbolMotivo that already exists. Per-object detours set through this
            /// shim stay on that object.
            /// </summary>
            public ShimFormArbolMotivo(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolMotivo instance) : 
                    base(instance) {
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsCurrent() {
                // Undetoured FormArbolMotivo members call through to their real bodies from here
                // on.
                ShimFormArbolMotivo.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.CurrentProxy;
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsNotImplemented() {
                // Undetoured FormArbolMotivo members throw from here on.
                ShimFormArbolMotivo.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.NotImplemented;
            }
            
            /// <summary>
            /// Write-only fallback for FormArbolMotivo.
            /// </summary>
            public static IShimBehavior Behavior {
                set {
                    // Registers the fallback for typeof(FormArbolMotivo) alone.
                    ShimBehaviors.AttachToType(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolMotivo), value);
                }
            }
            
            /// <summary>
            /// Replaces the parameterless FormArbolMotivo constructor. The object being built is
            /// handed to the action.
            /// </summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolMotivo> Constructor {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute(".ctor", 20)]
                set {
                    // The type-wide registration that the null target selects. The void return and
                    // empty Type[] pick the constructor with no arguments.
                    ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolMotivo), null, ".ctor", typeof(void), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// Per-object LabelFormulario answer for the wrapped FormArbolMotivo.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> LabelFormularioGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                set {
                    // The runtime calls the detour with the instance. Uncurrify lets the test's
                    // parameterless function accept that call, and base.Instance keys the detour
                    // to the wrapped object.
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolMotivo), base.Instance, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// Per-object Titulo answer for the wrapped FormArbolMotivo.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> TituloGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                set {
                    // Example: shim.TituloGet = () => "M" makes only shim.Instance.Titulo return
                    // "M".
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolMotivo), base.Instance, "get_Titulo", typeof(string), new global::System.Type[0]);
                }
            }

            /// <summary>
            /// Detours that apply to every FormArbolMotivo object.
            /// </summary>
            public static class AllInstances {
                
                /// <summary>
                /// One delegate serves every FormArbolMotivo. It receives the object whose
                /// LabelFormulario was read.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolMotivo, string> LabelFormularioGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                    set {
                        // Passed as is, with a null target, so the detour covers the whole type.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolMotivo), null, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                    }
                }
                
                /// <summary>
                /// One delegate serves every FormArbolMotivo's Titulo.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolMotivo, string> TituloGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                    set {
                        // The get_Titulo signature again, registered with no target object.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolMotivo), null, "get_Titulo", typeof(string), new global::System.Type[0]);
                    }
                }
            }
        }
        
        /// <summary>
        /// Correcciones de compatibilidad (shim) de FormArbolPantallas
        /// </summary>
        [Microsoft.QualityTools.Testing.Fakes.Shims.ShimClassAttribute(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolPantallas))]
        [global::System.Diagnostics.DebuggerDisplay("Correcciones de compatibilidad (shim) de FormArbolPantallas")]
        public class ShimFormArbolPantallas : ShimBase<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolPantallas> {
            
            /// <summary>
            /// Creates a fresh FormArbolPantallas for detours scoped to one object.
            /// </summary>
            public ShimFormArbolPantallas() {
            }
            
            /// <summary>
            /// Takes an existing FormArbolPantallas, for example inside a Constructor detour, and
            /// scopes later detours to it.
            /// </summary>
            public ShimFormArbolPantallas(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolPantallas instance) : 
                    base(instance) {
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsCurrent() {
                // Real code runs for FormArbolPantallas members that the test did not detour.
                ShimFormArbolPantallas.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.CurrentProxy;
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsNotImplemented() {
                // FormArbolPantallas members that the test did not detour throw when called.
                ShimFormArbolPantallas.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.NotImplemented;
            }
            
            /// <summary>
            /// Assigning this replaces the FormArbolPantallas fallback. It cannot be read back.
            /// </summary>
            public static IShimBehavior Behavior {
                set {
                    // Binds the fallback to typeof(FormArbolPantallas).
                    ShimBehaviors.AttachToType(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolPantallas), value);
                }
            }
            
            /// <summary>
            /// Intercepts each parameterless construction of FormArbolPantallas.
            /// </summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolPantallas> Constructor {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute(".ctor", 20)]
                set {
                    // The null target means every new FormArbolPantallas built this way reaches
                    // the action.
                    ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolPantallas), null, ".ctor", typeof(void), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// LabelFormulario detour for the one wrapped FormArbolPantallas.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> LabelFormularioGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                set {
                    // Uncurrify and base.Instance together give a detour that only the wrapped
                    // object's LabelFormulario getter reaches.
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolPantallas), base.Instance, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// Titulo detour for the one wrapped FormArbolPantallas.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> TituloGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                set {
                    // Example: shim.TituloGet = () => "P" affects shim.Instance and no other
                    // FormArbolPantallas.
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolPantallas), base.Instance, "get_Titulo", typeof(string), new global::System.Type[0]);
                }
            }

            /// <summary>
            /// Detours here apply across all FormArbolPantallas objects.
            /// </summary>
            public static class AllInstances {
                
                /// <summary>
                /// Receives each FormArbolPantallas whose LabelFormulario is read and returns the
                /// value to report.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolPantallas, string> LabelFormularioGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                    set {
                        // Because no target object is given, the detour is bound to the whole
                        // type.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolPantallas), null, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                    }
                }
                
                /// <summary>
                /// Receives each FormArbolPantallas whose Titulo is read.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolPantallas, string> TituloGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                    set {
                        // Registers the type-wide Titulo detour using the same signature as the
                        // per-object version.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolPantallas), null, "get_Titulo", typeof(string), new global::System.Type[0]);
                    }
                }
            }
        }
        
        /// <summary>
        /// Correcciones de compatibilidad (shim) de FormArbolPersonal
        /// </summary>
        [Microsoft.QualityTools.Testing.Fakes.Shims.ShimClassAttribute(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolPersonal))]
        [global::System.Diagnostics.DebuggerDisplay("Correcciones de compatibilidad (shim) de FormArbolPersonal")]
        public class ShimFormArbolPersonal : ShimBase<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolPersonal> {
            
            /// <summary>
            /// Fresh FormArbolPersonal, reached through Instance, for per-object detours.
            /// </summary>
            public ShimFormArbolPersonal() {
            }
            
            /// <summary>
            /// Wraps an existing FormArbolPersonal, so the detours assigned next stay on that
            /// object.
            /// </summary>
            public ShimFormArbolPersonal(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolPersonal instance) : 
                    base(instance) {
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsCurrent() {
                // Makes undetoured FormArbolPersonal members run their real code.
                ShimFormArbolPersonal.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.CurrentProxy;
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsNotImplemented() {
                // Makes undetoured FormArbolPersonal members throw ShimNotImplementedException.
                ShimFormArbolPersonal.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.NotImplemented;
            }
            
            /// <summary>
            /// Write-only. Later assignments override earlier ones for FormArbolPersonal.
            /// </summary>
            public static IShimBehavior Behavior {
                set {
                    // Registers the behavior for typeof(FormArbolPersonal). FormGrupoPersonal,
                    // further down, has its own setter.
                    ShimBehaviors.AttachToType(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolPersonal), value);
                }
            }
            
            /// <summary>
            /// Replaces the parameterless constructor of FormArbolPersonal. The action sees each
            /// new object.
            /// </summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolPersonal> Constructor {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute(".ctor", 20)]
                set {
                    // The empty argument list means only the no-argument constructor of
                    // FormArbolPersonal is detoured.
                    ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolPersonal), null, ".ctor", typeof(void), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// Per-object LabelFormulario for the wrapped FormArbolPersonal.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> LabelFormularioGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                set {
                    // The detour is keyed to base.Instance, so other FormArbolPersonal objects are
                    // untouched.
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolPersonal), base.Instance, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// Per-object Titulo for the wrapped FormArbolPersonal.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> TituloGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                set {
                    // Example: after shim.TituloGet = () => "Pe", only shim.Instance.Titulo yields
                    // "Pe".
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolPersonal), base.Instance, "get_Titulo", typeof(string), new global::System.Type[0]);
                }
            }

            /// <summary>
            /// Type-wide detours for FormArbolPersonal.
            /// </summary>
            public static class AllInstances {
                
                /// <summary>
                /// Type-wide LabelFormulario. The argument identifies which FormArbolPersonal is
                /// being read.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolPersonal, string> LabelFormularioGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                    set {
                        // The null target gives type scope. The delegate needs no adapting because
                        // it already takes the instance.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolPersonal), null, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                    }
                }
                
                /// <summary>
                /// Type-wide Titulo. The argument identifies which FormArbolPersonal is being read.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolPersonal, string> TituloGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                    set {
                        // Registered against get_Titulo with no target object.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolPersonal), null, "get_Titulo", typeof(string), new global::System.Type[0]);
                    }
                }
            }
        }
        
        /// <summary>
        /// Correcciones de compatibilidad (shim) de FormArbolPromocion
        /// </summary>
        [Microsoft.QualityTools.Testing.Fakes.Shims.ShimClassAttribute(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolPromocion))]
        [global::System.Diagnostics.DebuggerDisplay("Correcciones de compatibilidad (shim) de FormArbolPromocion")]
        public class ShimFormArbolPromocion : ShimBase<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolPromocion> {
            
            /// <summary>
            /// New FormArbolPromocion for the test, available through Instance.
            /// </summary>
            public ShimFormArbolPromocion() {
            }
            
            /// <summary>
            /// Existing FormArbolPromocion to scope per-object detours to.
            /// </summary>
            public ShimFormArbolPromocion(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolPromocion instance) : 
                    base(instance) {
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsCurrent() {
                // From here on, FormArbolPromocion members without a detour behave as in
                // production.
                ShimFormArbolPromocion.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.CurrentProxy;
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsNotImplemented() {
                // From here on, FormArbolPromocion members without a detour throw.
                ShimFormArbolPromocion.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.NotImplemented;
            }
            
            /// <summary>
            /// Fallback setter for FormArbolPromocion. It has no getter.
            /// </summary>
            public static IShimBehavior Behavior {
                set {
                    // Attaches the fallback to typeof(FormArbolPromocion) only.
                    ShimBehaviors.AttachToType(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolPromocion), value);
                }
            }
            
            /// <summary>
            /// Action run for every parameterless construction of FormArbolPromocion. It receives
            /// the new object.
            /// </summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolPromocion> Constructor {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute(".ctor", 20)]
                set {
                    // The null target and empty parameter types make the detour type-wide,
                    // covering the no-argument constructor.
                    ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolPromocion), null, ".ctor", typeof(void), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// LabelFormulario detour for the wrapped FormArbolPromocion only.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> LabelFormularioGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                set {
                    // Uncurrify adapts the parameterless function to the instance-taking call the
                    // runtime makes. base.Instance scopes the detour to this object.
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolPromocion), base.Instance, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// Titulo detour for the wrapped FormArbolPromocion only.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> TituloGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                set {
                    // Example: two ShimFormArbolPromocion wrappers can return "X" and "Y" as their
                    // Titulo independently.
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolPromocion), base.Instance, "get_Titulo", typeof(string), new global::System.Type[0]);
                }
            }

            /// <summary>
            /// Detours covering every FormArbolPromocion object.
            /// </summary>
            public static class AllInstances {
                
                /// <summary>
                /// The delegate gets the FormArbolPromocion being read and returns its
                /// LabelFormulario.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolPromocion, string> LabelFormularioGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                    set {
                        // No target object is passed, so this LabelFormulario detour holds for the
                        // whole type.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolPromocion), null, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                    }
                }
                
                /// <summary>
                /// The delegate gets the FormArbolPromocion being read and returns its Titulo.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolPromocion, string> TituloGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                    set {
                        // The type-wide get_Titulo registration.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolPromocion), null, "get_Titulo", typeof(string), new global::System.Type[0]);
                    }
                }
            }
        }
        
        /// <summary>
        /// Correcciones de compatibilidad (shim) de FormArbolProveedores
        /// </summary>
        [Microsoft.QualityTools.Testing.Fakes.Shims.ShimClassAttribute(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolProveedores))]
        [global::System.Diagnostics.DebuggerDisplay("Correcciones de compatibilidad (shim) de FormArbolProveedores")]
        public class ShimFormArbolProveedores : ShimBase<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolProveedores> {
            
            /// <summary>
            /// Fresh FormArbolProveedores for per-object detours.
            /// </summary>
            public ShimFormArbolProveedores() {
            }
            
            /// <summary>
            /// Existing FormArbolProveedores to attach per-object detours to.
            /// </summary>
            public ShimFormArbolProveedores(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolProveedores instance) : 
                    base(instance) {
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsCurrent() {
                // Undetoured FormArbolProveedores members run their real code.
                ShimFormArbolProveedores.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.CurrentProxy;
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsNotImplemented() {
                // Undetoured FormArbolProveedores members throw when called.
                ShimFormArbolProveedores.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.NotImplemented;
            }
            
            /// <summary>
            /// Assigning this sets the FormArbolProveedores fallback. Each assignment replaces the
            /// one before.
            /// </summary>
            public static IShimBehavior Behavior {
                set {
                    // Registers the fallback for typeof(FormArbolProveedores).
                    ShimBehaviors.AttachToType(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolProveedores), value);
                }
            }
            
            /// <summary>
            /// Detours every parameterless construction of FormArbolProveedores.
            /// </summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolProveedores> Constructor {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute(".ctor", 20)]
                set {
                    // The empty Type[] restricts the detour to the no-argument constructor. The
                    // null target applies it to all objects.
                    ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolProveedores), null, ".ctor", typeof(void), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// LabelFormulario detour for the wrapped FormArbolProveedores.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> LabelFormularioGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                set {
                    // Only the object in base.Instance reaches this detour. Uncurrify supplies the
                    // instance parameter the runtime expects.
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolProveedores), base.Instance, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// Titulo detour for the wrapped FormArbolProveedores.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> TituloGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                set {
                    // Example: shim.TituloGet = () => "Pr" leaves every other FormArbolProveedores
                    // returning its usual Titulo.
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolProveedores), base.Instance, "get_Titulo", typeof(string), new global::System.Type[0]);
                }
            }

            /// <summary>
            /// Type-wide detours for FormArbolProveedores.
            /// </summary>
            public static class AllInstances {
                
                /// <summary>
                /// Called for every FormArbolProveedores whose LabelFormulario is read, with that
                /// object as the argument.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolProveedores, string> LabelFormularioGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                    set {
                        // The null target places this detour on the type rather than on one
                        // object.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolProveedores), null, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                    }
                }
                
                /// <summary>
                /// Called for every FormArbolProveedores whose Titulo is read.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolProveedores, string> TituloGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                    set {
                        // Type-wide registration for get_Titulo.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolProveedores), null, "get_Titulo", typeof(string), new global::System.Type[0]);
                    }
                }
            }
        }
        
        /// <summary>
        /// Correcciones de compatibilidad (shim) de FormArbolRegiones
        /// </summary>
        [Microsoft.QualityTools.Testing.Fakes.Shims.ShimClassAttribute(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolRegiones))]
        [global::System.Diagnostics.DebuggerDisplay("Correcciones de compatibilidad (shim) de FormArbolRegiones")]
        public class ShimFormArbolRegiones : ShimBase<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolRegiones> {
            
            /// <summary>
            /// Fresh FormArbolRegiones, reached through Instance.
            /// </summary>
            public ShimFormArbolRegiones() {
            }
            
            /// <summary>
            /// Wraps an existing FormArbolRegiones for per-object detours.
            /// </summary>
            public ShimFormArbolRegiones(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolRegiones instance) : 
                    base(instance) {
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsCurrent() {
                // Undetoured FormArbolRegiones members use their real implementations.
                ShimFormArbolRegiones.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.CurrentProxy;
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsNotImplemented() {
                // Undetoured FormArbolRegiones members throw instead of running.
                ShimFormArbolRegiones.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.NotImplemented;
            }
            
            /// <summary>
            /// Write-only fallback setter for FormArbolRegiones.
            /// </summary>
            public static IShimBehavior Behavior {
                set {
                    // The fallback is stored against typeof(FormArbolRegiones).
                    ShimBehaviors.AttachToType(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolRegiones), value);
                }
            }
            
            /// <summary>
            /// Replaces the parameterless FormArbolRegiones constructor. The object under
            /// construction is passed to the action.
            /// </summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolRegiones> Constructor {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute(".ctor", 20)]
                set {
                    // The null target makes this apply to every FormArbolRegiones built with no
                    // arguments.
                    ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolRegiones), null, ".ctor", typeof(void), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// Per-object LabelFormulario for the wrapped FormArbolRegiones.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> LabelFormularioGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                set {
                    // Keyed to base.Instance through Uncurrify, so no other FormArbolRegiones is
                    // affected.
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolRegiones), base.Instance, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// Per-object Titulo for the wrapped FormArbolRegiones.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> TituloGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                set {
                    // Example: shim.TituloGet = () => "R" makes shim.Instance.Titulo return "R".
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolRegiones), base.Instance, "get_Titulo", typeof(string), new global::System.Type[0]);
                }
            }

            /// <summary>
            /// Detours that span every FormArbolRegiones.
            /// </summary>
            public static class AllInstances {
                
                /// <summary>
                /// Receives whichever FormArbolRegiones is read and returns its LabelFormulario.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolRegiones, string> LabelFormularioGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                    set {
                        // Registered with no target object, so it holds for the type.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolRegiones), null, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                    }
                }
                
                /// <summary>
                /// Receives whichever FormArbolRegiones is read and returns its Titulo.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolRegiones, string> TituloGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                    set {
                        // The type-wide get_Titulo detour.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolRegiones), null, "get_Titulo", typeof(string), new global::System.Type[0]);
                    }
                }
            }
        }
        
        /// <summary>
        /// Correcciones de compatibilidad (shim) de FormArbolServidores
        /// </summary>
        [Microsoft.QualityTools.Testing.Fakes.Shims.ShimClassAttribute(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolServidores))]
        [global::System.Diagnostics.DebuggerDisplay("Correcciones de compatibilidad (shim) de FormArbolServidores")]
        public class ShimFormArbolServidores : ShimBase<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolServidores> {
            
            /// <summary>
            /// Fresh FormArbolServidores for per-object detours, reached through Instance.
            /// </summary>
            public ShimFormArbolServidores() {
            }
            
            /// <summary>
            /// Existing FormArbolServidores to scope per-object detours to.
            /// </summary>
            public ShimFormArbolServidores(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolServidores instance) : 
                    base(instance) {
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsCurrent() {
                // Makes FormArbolServidores members without a detour run their real code.
                ShimFormArbolServidores.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.CurrentProxy;
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsNotImplemented() {
                // Makes FormArbolServidores members without a detour throw.
                ShimFormArbolServidores.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.NotImplemented;
            }
            
            /// <summary>
            /// Setter only. It decides the FormArbolServidores fallback.
            /// </summary>
            public static IShimBehavior Behavior {
                set {
                    // Attached to typeof(FormArbolServidores) alone.
                    ShimBehaviors.AttachToType(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolServidores), value);
                }
            }
            
            /// <summary>
            /// Intercepts every parameterless construction of FormArbolServidores and passes the
            /// new object to the action.
            /// </summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolServidores> Constructor {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute(".ctor", 20)]
                set {
                    // The void return and empty Type[] select the no-argument constructor. The
                    // null target covers every object.
                    ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolServidores), null, ".ctor", typeof(void), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// LabelFormulario detour for the wrapped FormArbolServidores.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> LabelFormularioGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                set {
                    // Uncurrify plus base.Instance yield a detour bound to this one object.
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolServidores), base.Instance, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// Titulo detour for the wrapped FormArbolServidores.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> TituloGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                set {
                    // Example: after shim.TituloGet = () => "S", shim.Instance.Titulo returns "S".
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolServidores), base.Instance, "get_Titulo", typeof(string), new global::System.Type[0]);
                }
            }

            /// <summary>
            /// Detours for all FormArbolServidores objects.
            /// </summary>
            public static class AllInstances {
                
                /// <summary>
                /// Called with each FormArbolServidores whose LabelFormulario is read.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolServidores, string> LabelFormularioGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                    set {
                        // The null target makes the detour type-wide.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolServidores), null, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                    }
                }
                
                /// <summary>
                /// Called with each FormArbolServidores whose Titulo is read.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolServidores, string> TituloGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                    set {
                        // Type-wide get_Titulo registration.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolServidores), null, "get_Titulo", typeof(string), new global::System.Type[0]);
                    }
                }
            }
        }
        
        /// <summary>
        /// Correcciones de compatibilidad (shim) de FormArbolStock
        /// </summary>
        [Microsoft.QualityTools.Testing.Fakes.Shims.ShimClassAttribute(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolStock))]
        [global::System.Diagnostics.DebuggerDisplay("Correcciones de compatibilidad (shim) de FormArbolStock")]
        public class ShimFormArbolStock : ShimBase<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolStock> {
            
            /// <summary>
            /// Fresh FormArbolStock, reached through Instance.
            /// </summary>
            public ShimFormArbolStock() {
            }
            
            /// <summary>
            /// Wraps an existing FormArbolStock so that detours stay on it.
            /// </summary>
            public ShimFormArbolStock(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolStock instance) : 
                    base(instance) {
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsCurrent() {
                // Undetoured FormArbolStock members call through to their real code.
                ShimFormArbolStock.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.CurrentProxy;
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsNotImplemented() {
                // Undetoured FormArbolStock members throw ShimNotImplementedException.
                ShimFormArbolStock.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.NotImplemented;
            }
            
            /// <summary>
            /// Fallback setter for FormArbolStock. Its value cannot be read back.
            /// </summary>
            public static IShimBehavior Behavior {
                set {
                    // Registers the fallback for typeof(FormArbolStock).
                    ShimBehaviors.AttachToType(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolStock), value);
                }
            }
            
            /// <summary>
            /// Replaces the parameterless FormArbolStock constructor for every new object.
            /// </summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolStock> Constructor {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute(".ctor", 20)]
                set {
                    // The empty parameter list means this detour covers only the no-argument
                    // constructor.
                    ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolStock), null, ".ctor", typeof(void), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// Per-object LabelFormulario for the wrapped FormArbolStock.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> LabelFormularioGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                set {
                    // The detour applies to base.Instance alone. Uncurrify supplies the instance
                    // parameter the runtime passes.
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolStock), base.Instance, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// Per-object Titulo for the wrapped FormArbolStock.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> TituloGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                set {
                    // Example: shim.TituloGet = () => "St" touches only shim.Instance.
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolStock), base.Instance, "get_Titulo", typeof(string), new global::System.Type[0]);
                }
            }

            /// <summary>
            /// Detours spanning every FormArbolStock.
            /// </summary>
            public static class AllInstances {
                
                /// <summary>
                /// Receives each FormArbolStock whose LabelFormulario is read.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolStock, string> LabelFormularioGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                    set {
                        // Registered with a null target, so the whole type is covered.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolStock), null, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                    }
                }
                
                /// <summary>
                /// Receives each FormArbolStock whose Titulo is read.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolStock, string> TituloGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                    set {
                        // Type-wide get_Titulo detour.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolStock), null, "get_Titulo", typeof(string), new global::System.Type[0]);
                    }
                }
            }
        }
        
        /// <summary>
        /// Correcciones de compatibilidad (shim) de FormArbolSucursales
        /// </summary>
        [Microsoft.QualityTools.Testing.Fakes.Shims.ShimClassAttribute(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolSucursales))]
        [global::System.Diagnostics.DebuggerDisplay("Correcciones de compatibilidad (shim) de FormArbolSucursales")]
        public class ShimFormArbolSucursales : ShimBase<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolSucursales> {
            
            /// <summary>
            /// Fresh FormArbolSucursales for per-object detours.
            /// </summary>
            public ShimFormArbolSucursales() {
            }
            
            /// <summary>
            /// Wraps an existing FormArbolSucursales.
            /// </summary>
            public ShimFormArbolSucursales(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolSucursales instance) : 
                    base(instance) {
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsCurrent() {
                // FormArbolSucursales members without a detour run as usual.
                ShimFormArbolSucursales.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.CurrentProxy;
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsNotImplemented() {
                // FormArbolSucursales members without a detour throw.
                ShimFormArbolSucursales.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.NotImplemented;
            }
            
            /// <summary>
            /// Write-only fallback setter for FormArbolSucursales.
            /// </summary>
            public static IShimBehavior Behavior {
                set {
                    // Attached to typeof(FormArbolSucursales).
                    ShimBehaviors.AttachToType(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolSucursales), value);
                }
            }
            
            /// <summary>
            /// Detour for each parameterless construction of FormArbolSucursales. The action
            /// receives the new object.
            /// </summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolSucursales> Constructor {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute(".ctor", 20)]
                set {
                    // The null target and empty Type[] make the constructor detour type-wide.
                    ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolSucursales), null, ".ctor", typeof(void), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// LabelFormulario detour for the wrapped FormArbolSucursales.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> LabelFormularioGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                set {
                    // Bound to base.Instance through Uncurrify.
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolSucursales), base.Instance, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// Titulo detour for the wrapped FormArbolSucursales.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> TituloGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                set {
                    // Example: shim.TituloGet = () => "Su" changes the Titulo of shim.Instance
                    // only.
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolSucursales), base.Instance, "get_Titulo", typeof(string), new global::System.Type[0]);
                }
            }

            /// <summary>
            /// Type-wide detours for FormArbolSucursales.
            /// </summary>
            public static class AllInstances {
                
                /// <summary>
                /// The delegate gets the FormArbolSucursales being read.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolSucursales, string> LabelFormularioGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                    set {
                        // The null target gives type scope.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolSucursales), null, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                    }
                }
                
                /// <summary>
                /// The delegate gets the FormArbolSucursales whose Titulo is read.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolSucursales, string> TituloGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                    set {
                        // Type-wide get_Titulo registration.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolSucursales), null, "get_Titulo", typeof(string), new global::System.Type[0]);
                    }
                }
            }
        }
        
        /// <summary>
        /// Correcciones de compatibilidad (shim) de FormArbolTipoVale
        /// </summary>
        [Microsoft.QualityTools.Testing.Fakes.Shims.ShimClassAttribute(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolTipoVale))]
        [global::System.Diagnostics.DebuggerDisplay("Correcciones de compatibilidad (shim) de FormArbolTipoVale")]
        public class ShimFormArbolTipoVale : ShimBase<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolTipoVale> {
            
            /// <summary>
            /// Fresh FormArbolTipoVale for per-object detours.
            /// </summary>
            public ShimFormArbolTipoVale() {
            }
            
            /// <summary>
            /// Wraps an existing FormArbolTipoVale.
            /// </summary>
            public ShimFormArbolTipoVale(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolTipoVale instance) : 
                    base(instance) {
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsCurrent() {
                // Undetoured FormArbolTipoVale members run their real code.
                ShimFormArbolTipoVale.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.CurrentProxy;
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsNotImplemented() {
                // Undetoured FormArbolTipoVale members throw.
                ShimFormArbolTipoVale.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.NotImplemented;
            }
            
            /// <summary>
            /// Fallback setter for FormArbolTipoVale.
            /// </summary>
            public static IShimBehavior Behavior {
                set {
                    // Registered for typeof(FormArbolTipoVale).
                    ShimBehaviors.AttachToType(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolTipoVale), value);
                }
            }
            
            /// <summary>
            /// Replaces the parameterless FormArbolTipoVale constructor for all new objects.
            /// </summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolTipoVale> Constructor {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute(".ctor", 20)]
                set {
                    // Only the no-argument constructor matches this empty Type[].
                    ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolTipoVale), null, ".ctor", typeof(void), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// Per-object LabelFormulario for the wrapped FormArbolTipoVale.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> LabelFormularioGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                set {
                    // Restricted to base.Instance, with Uncurrify adding the instance parameter.
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolTipoVale), base.Instance, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// Per-object Titulo for the wrapped FormArbolTipoVale.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> TituloGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                set {
                    // Example: shim.TituloGet = () => "V" makes shim.Instance report "V".
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolTipoVale), base.Instance, "get_Titulo", typeof(string), new global::System.Type[0]);
                }
            }

            /// <summary>
            /// Type-wide detours for FormArbolTipoVale.
            /// </summary>
            public static class AllInstances {
                
                /// <summary>
                /// Receives each FormArbolTipoVale whose LabelFormulario is read.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolTipoVale, string> LabelFormularioGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                    set {
                        // The null target covers the whole type.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolTipoVale), null, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                    }
                }
                
                /// <summary>
                /// Receives each FormArbolTipoVale whose Titulo is read.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolTipoVale, string> TituloGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                    set {
                        // Type-wide get_Titulo detour.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolTipoVale), null, "get_Titulo", typeof(string), new global::System.Type[0]);
                    }
                }
            }
        }
        
        /// <summary>
        /// Correcciones de compatibilidad (shim) de FormArbolUnidades
        /// </summary>
        [Microsoft.QualityTools.Testing.Fakes.Shims.ShimClassAttribute(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolUnidades))]
        [global::System.Diagnostics.DebuggerDisplay("Correcciones de compatibilidad (shim) de FormArbolUnidades")]
        public class ShimFormArbolUnidades : ShimBase<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolUnidades> {
            
            /// <summary>
            /// Fresh FormArbolUnidades for per-object detours.
            /// </summary>
            public ShimFormArbolUnidades() {
            }
            
            /// <summary>
            /// Wraps an existing FormArbolUnidades.
            /// </summary>
            public ShimFormArbolUnidades(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolUnidades instance) : 
                    base(instance) {
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsCurrent() {
                // Undetoured FormArbolUnidades members run normally.
                ShimFormArbolUnidades.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.CurrentProxy;
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsNotImplemented() {
                // Undetoured FormArbolUnidades members throw.
                ShimFormArbolUnidades.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.NotImplemented;
            }
            
            /// <summary>
            /// Fallback setter for FormArbolUnidades. It has no getter.
            /// </summary>
            public static IShimBehavior Behavior {
                set {
                    // Registered for typeof(FormArbolUnidades).
                    ShimBehaviors.AttachToType(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolUnidades), value);
                }
            }
            
            /// <summary>
            /// Replaces the parameterless FormArbolUnidades constructor. The action receives the
            /// new object.
            /// </summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolUnidades> Constructor {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute(".ctor", 20)]
                set {
                    // The null target and empty Type[] make the constructor detour type-wide.
                    ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolUnidades), null, ".ctor", typeof(void), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// LabelFormulario detour for the wrapped FormArbolUnidades.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> LabelFormularioGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                set {
                    // Scoped to base.Instance through Uncurrify.
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolUnidades), base.Instance, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// Titulo detour for the wrapped FormArbolUnidades.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> TituloGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                set {
                    // Example: shim.TituloGet = () => "U" affects shim.Instance only.
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolUnidades), base.Instance, "get_Titulo", typeof(string), new global::System.Type[0]);
                }
            }

            /// <summary>
            /// Type-wide detours for FormArbolUnidades.
            /// </summary>
            public static class AllInstances {
                
                /// <summary>
                /// Receives each FormArbolUnidades whose LabelFormulario is read.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolUnidades, string> LabelFormularioGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                    set {
                        // Registered with no target object.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolUnidades), null, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                    }
                }
                
                /// <summary>
                /// Receives each FormArbolUnidades whose Titulo is read.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolUnidades, string> TituloGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                    set {
                        // Type-wide get_Titulo registration.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolUnidades), null, "get_Titulo", typeof(string), new global::System.Type[0]);
                    }
                }
            }
        }
        
        /// <summary>
        /// Correcciones de compatibilidad (shim) de FormArbolZonas
        /// </summary>
        [Microsoft.QualityTools.Testing.Fakes.Shims.ShimClassAttribute(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolZonas))]
        [global::System.Diagnostics.DebuggerDisplay("Correcciones de compatibilidad (shim) de FormArbolZonas")]
        public class ShimFormArbolZonas : ShimBase<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolZonas> {
            
            /// <summary>
            /// Fresh FormArbolZonas for per-object detours.
            /// </summary>
            public ShimFormArbolZonas() {
            }
            
            /// <summary>
            /// Wraps an existing FormArbolZonas.
            /// </summary>
            public ShimFormArbolZonas(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolZonas instance) : 
                    base(instance) {
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsCurrent() {
                // Undetoured FormArbolZonas members run their real code.
                ShimFormArbolZonas.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.CurrentProxy;
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsNotImplemented() {
                // Undetoured FormArbolZonas members throw.
                ShimFormArbolZonas.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.NotImplemented;
            }
            
            /// <summary>
            /// Fallback setter for FormArbolZonas.
            /// </summary>
            public static IShimBehavior Behavior {
                set {
                    // Registered for typeof(FormArbolZonas).
                    ShimBehaviors.AttachToType(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolZonas), value);
                }
            }
            
            /// <summary>
            /// Replaces the parameterless FormArbolZonas constructor for every new object.
            /// </summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolZonas> Constructor {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute(".ctor", 20)]
                set {
                    // The empty Type[] matches only the no-argument constructor.
                    ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolZonas), null, ".ctor", typeof(void), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// LabelFormulario detour for the wrapped FormArbolZonas.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> LabelFormularioGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                set {
                    // Bound to base.Instance through Uncurrify.
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolZonas), base.Instance, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// Titulo detour for the wrapped FormArbolZonas.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> TituloGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                set {
                    // Example: shim.TituloGet = () => "Z" makes shim.Instance.Titulo return "Z".
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolZonas), base.Instance, "get_Titulo", typeof(string), new global::System.Type[0]);
                }
            }

            /// <summary>
            /// Type-wide detours for FormArbolZonas.
            /// </summary>
            public static class AllInstances {
                
                /// <summary>
                /// Receives each FormArbolZonas whose LabelFormulario is read.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolZonas, string> LabelFormularioGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                    set {
                        // The null target covers the type.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolZonas), null, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                    }
                }
                
                /// <summary>
                /// Receives each FormArbolZonas whose Titulo is read.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormArbolZonas, string> TituloGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                    set {
                        // Type-wide get_Titulo detour.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormArbolZonas), null, "get_Titulo", typeof(string), new global::System.Type[0]);
                    }
                }
            }
        }
        
        /// <summary>
        /// Correcciones de compatibilidad (shim) de FormGrupoPersonal
        /// </summary>
        [Microsoft.QualityTools.Testing.Fakes.Shims.ShimClassAttribute(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormGrupoPersonal))]
        [global::System.Diagnostics.DebuggerDisplay("Correcciones de compatibilidad (shim) de FormGrupoPersonal")]
        public class ShimFormGrupoPersonal : ShimBase<global::Soltenix.Comun.Constantes.ConstArbol.FormGrupoPersonal> {
            
            /// <summary>
            /// Fresh FormGrupoPersonal for per-object detours.
            /// </summary>
            public ShimFormGrupoPersonal() {
            }
            
            /// <summary>
            /// Wraps an existing FormGrupoPersonal.
            /// </summary>
            public ShimFormGrupoPersonal(global::Soltenix.Comun.Constantes.ConstArbol.FormGrupoPersonal instance) : 
                    base(instance) {
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsCurrent() {
                // Undetoured FormGrupoPersonal members run normally.
                ShimFormGrupoPersonal.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.CurrentProxy;
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsNotImplemented() {
                // Undetoured FormGrupoPersonal members throw.
                ShimFormGrupoPersonal.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.NotImplemented;
            }
            
            /// <summary>
            /// Fallback setter for FormGrupoPersonal. It is separate from the FormArbolPersonal
            /// one.
            /// </summary>
            public static IShimBehavior Behavior {
                set {
                    // Registered for typeof(FormGrupoPersonal).
                    ShimBehaviors.AttachToType(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormGrupoPersonal), value);
                }
            }
            
            /// <summary>
            /// Replaces the parameterless FormGrupoPersonal constructor. The action receives the
            /// new object.
            /// </summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<global::Soltenix.Comun.Constantes.ConstArbol.FormGrupoPersonal> Constructor {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute(".ctor", 20)]
                set {
                    // The null target and empty Type[] make the constructor detour type-wide.
                    ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormGrupoPersonal), null, ".ctor", typeof(void), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// LabelFormulario detour for the wrapped FormGrupoPersonal.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> LabelFormularioGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                set {
                    // Scoped to base.Instance through Uncurrify.
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormGrupoPersonal), base.Instance, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// Titulo detour for the wrapped FormGrupoPersonal.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> TituloGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                set {
                    // Example: shim.TituloGet = () => "G" affects shim.Instance only.
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormGrupoPersonal), base.Instance, "get_Titulo", typeof(string), new global::System.Type[0]);
                }
            }

            /// <summary>
            /// Type-wide detours for FormGrupoPersonal.
            /// </summary>
            public static class AllInstances {
                
                /// <summary>
                /// Receives each FormGrupoPersonal whose LabelFormulario is read.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormGrupoPersonal, string> LabelFormularioGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                    set {
                        // Registered with no target object.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormGrupoPersonal), null, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                    }
                }
                
                /// <summary>
                /// Receives each FormGrupoPersonal whose Titulo is read.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormGrupoPersonal, string> TituloGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                    set {
                        // Type-wide get_Titulo registration.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormGrupoPersonal), null, "get_Titulo", typeof(string), new global::System.Type[0]);
                    }
                }
            }
        }
        
        /// <summary>
        /// Correcciones de compatibilidad (shim) de FormPlantilla
        /// </summary>
        [Microsoft.QualityTools.Testing.Fakes.Shims.ShimClassAttribute(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormPlantilla))]
        [global::System.Diagnostics.DebuggerDisplay("Correcciones de compatibilidad (shim) de FormPlantilla")]
        public class ShimFormPlantilla : ShimBase<global::Soltenix.Comun.Constantes.ConstArbol.FormPlantilla> {
            
            /// <summary>
            /// Fresh FormPlantilla for per-object detours.
            /// </summary>
            public ShimFormPlantilla() {
            }
            
            /// <summary>
            /// Wraps an existing FormPlantilla.
            /// </summary>
            public ShimFormPlantilla(global::Soltenix.Comun.Constantes.ConstArbol.FormPlantilla instance) : 
                    base(instance) {
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsCurrent() {
                // Undetoured FormPlantilla members run their real code.
                ShimFormPlantilla.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.CurrentProxy;
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsNotImplemented() {
                // Undetoured FormPlantilla members throw.
                ShimFormPlantilla.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.NotImplemented;
            }
            
            /// <summary>
            /// Fallback setter for FormPlantilla.
            /// </summary>
            public static IShimBehavior Behavior {
                set {
                    // Registered for typeof(FormPlantilla).
                    ShimBehaviors.AttachToType(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormPlantilla), value);
                }
            }
            
            /// <summary>
            /// Replaces the parameterless FormPlantilla constructor for every new object.
            /// </summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<global::Soltenix.Comun.Constantes.ConstArbol.FormPlantilla> Constructor {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute(".ctor", 20)]
                set {
                    // Only the no-argument constructor matches this empty Type[].
                    ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormPlantilla), null, ".ctor", typeof(void), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// LabelFormulario detour for the wrapped FormPlantilla.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> LabelFormularioGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                set {
                    // Bound to base.Instance through Uncurrify.
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormPlantilla), base.Instance, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// Titulo detour for the wrapped FormPlantilla.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> TituloGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                set {
                    // Example: shim.TituloGet = () => "Pl" makes shim.Instance report "Pl".
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormPlantilla), base.Instance, "get_Titulo", typeof(string), new global::System.Type[0]);
                }
            }

            /// <summary>
            /// Type-wide detours for FormPlantilla.
            /// </summary>
            public static class AllInstances {
                
                /// <summary>
                /// Receives each FormPlantilla whose LabelFormulario is read.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormPlantilla, string> LabelFormularioGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                    set {
                        // The null target covers the whole type.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormPlantilla), null, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                    }
                }
                
                /// <summary>
                /// Receives each FormPlantilla whose Titulo is read.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormPlantilla, string> TituloGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                    set {
                        // Type-wide get_Titulo detour.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormPlantilla), null, "get_Titulo", typeof(string), new global::System.Type[0]);
                    }
                }
            }
        }
        
        /// <summary>
        /// Correcciones de compatibilidad (shim) de FormPuntoVenta
        /// </summary>
        [Microsoft.QualityTools.Testing.Fakes.Shims.ShimClassAttribute(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormPuntoVenta))]
        [global::System.Diagnostics.DebuggerDisplay("Correcciones de compatibilidad (shim) de FormPuntoVenta")]
        public class ShimFormPuntoVenta : ShimBase<global::Soltenix.Comun.Constantes.ConstArbol.FormPuntoVenta> {
            
            /// <summary>
            /// Fresh FormPuntoVenta for per-object detours.
            /// </summary>
            public ShimFormPuntoVenta() {
            }
            
            /// <summary>
            /// Wraps an existing FormPuntoVenta.
            /// </summary>
            public ShimFormPuntoVenta(global::Soltenix.Comun.Constantes.ConstArbol.FormPuntoVenta instance) : 
                    base(instance) {
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsCurrent() {
                // Undetoured FormPuntoVenta members run normally.
                ShimFormPuntoVenta.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.CurrentProxy;
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsNotImplemented() {
                // Undetoured FormPuntoVenta members throw.
                ShimFormPuntoVenta.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.NotImplemented;
            }
            
            /// <summary>
            /// Fallback setter for FormPuntoVenta.
            /// </summary>
            public static IShimBehavior Behavior {
                set {
                    // Registered for typeof(FormPuntoVenta).
                    ShimBehaviors.AttachToType(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormPuntoVenta), value);
                }
            }
            
            /// <summary>
            /// Replaces the parameterless FormPuntoVenta constructor. The action receives the new
            /// object.
            /// </summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<global::Soltenix.Comun.Constantes.ConstArbol.FormPuntoVenta> Constructor {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute(".ctor", 20)]
                set {
                    // The null target and empty Type[] make the constructor detour type-wide.
                    ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormPuntoVenta), null, ".ctor", typeof(void), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// LabelFormulario detour for the wrapped FormPuntoVenta.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> LabelFormularioGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                set {
                    // Scoped to base.Instance through Uncurrify.
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormPuntoVenta), base.Instance, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// Titulo detour for the wrapped FormPuntoVenta.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> TituloGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                set {
                    // Example: shim.TituloGet = () => "PV" affects shim.Instance only.
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormPuntoVenta), base.Instance, "get_Titulo", typeof(string), new global::System.Type[0]);
                }
            }

            /// <summary>
            /// Type-wide detours for FormPuntoVenta.
            /// </summary>
            public static class AllInstances {
                
                /// <summary>
                /// Receives each FormPuntoVenta whose LabelFormulario is read.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormPuntoVenta, string> LabelFormularioGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                    set {
                        // Registered with no target object.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormPuntoVenta), null, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                    }
                }
                
                /// <summary>
                /// Receives each FormPuntoVenta whose Titulo is read.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormPuntoVenta, string> TituloGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                    set {
                        // Type-wide get_Titulo registration.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormPuntoVenta), null, "get_Titulo", typeof(string), new global::System.Type[0]);
                    }
                }
            }
        }
        
        /// <summary>
        /// Correcciones de compatibilidad (shim) de FormTipoCliente
        /// </summary>
        [Microsoft.QualityTools.Testing.Fakes.Shims.ShimClassAttribute(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormTipoCliente))]
        [global::System.Diagnostics.DebuggerDisplay("Correcciones de compatibilidad (shim) de FormTipoCliente")]
        public class ShimFormTipoCliente : ShimBase<global::Soltenix.Comun.Constantes.ConstArbol.FormTipoCliente> {
            
            /// <summary>
            /// Fresh FormTipoCliente for per-object detours.
            /// </summary>
            public ShimFormTipoCliente() {
            }
            
            /// <summary>
            /// Wraps an existing FormTipoCliente.
            /// </summary>
            public ShimFormTipoCliente(global::Soltenix.Comun.Constantes.ConstArbol.FormTipoCliente instance) : 
                    base(instance) {
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsCurrent() {
                // Undetoured FormTipoCliente members run their real code.
                ShimFormTipoCliente.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.CurrentProxy;
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsNotImplemented() {
                // Undetoured FormTipoCliente members throw.
                ShimFormTipoCliente.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.NotImplemented;
            }
            
            /// <summary>
            /// Fallback setter for FormTipoCliente. It is separate from the FormArbolCliente one.
            /// </summary>
            public static IShimBehavior Behavior {
                set {
                    // Registered for typeof(FormTipoCliente).
                    ShimBehaviors.AttachToType(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormTipoCliente), value);
                }
            }
            
            /// <summary>
            /// Replaces the parameterless FormTipoCliente constructor for every new object.
            /// </summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<global::Soltenix.Comun.Constantes.ConstArbol.FormTipoCliente> Constructor {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute(".ctor", 20)]
                set {
                    // Only the no-argument constructor matches this empty Type[].
                    ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormTipoCliente), null, ".ctor", typeof(void), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// LabelFormulario detour for the wrapped FormTipoCliente.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> LabelFormularioGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                set {
                    // Bound to base.Instance through Uncurrify.
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormTipoCliente), base.Instance, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// Titulo detour for the wrapped FormTipoCliente.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> TituloGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                set {
                    // Example: shim.TituloGet = () => "TC" makes shim.Instance.Titulo return "TC".
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormTipoCliente), base.Instance, "get_Titulo", typeof(string), new global::System.Type[0]);
                }
            }

            /// <summary>
            /// Type-wide detours for FormTipoCliente.
            /// </summary>
            public static class AllInstances {
                
                /// <summary>
                /// Receives each FormTipoCliente whose LabelFormulario is read.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormTipoCliente, string> LabelFormularioGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                    set {
                        // The null target covers the type.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormTipoCliente), null, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                    }
                }
                
                /// <summary>
                /// Receives each FormTipoCliente whose Titulo is read.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormTipoCliente, string> TituloGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                    set {
                        // Type-wide get_Titulo detour.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormTipoCliente), null, "get_Titulo", typeof(string), new global::System.Type[0]);
                    }
                }
            }
        }
        
        /// <summary>
        /// Correcciones de compatibilidad (shim) de FormTipoPago
        /// </summary>
        [Microsoft.QualityTools.Testing.Fakes.Shims.ShimClassAttribute(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormTipoPago))]
        [global::System.Diagnostics.DebuggerDisplay("Correcciones de compatibilidad (shim) de FormTipoPago")]
        public class ShimFormTipoPago : ShimBase<global::Soltenix.Comun.Constantes.ConstArbol.FormTipoPago> {
            
            /// <summary>
            /// Fresh FormTipoPago for per-object detours.
            /// </summary>
            public ShimFormTipoPago() {
            }
            
            /// <summary>
            /// Wraps an existing FormTipoPago.
            /// </summary>
            public ShimFormTipoPago(global::Soltenix.Comun.Constantes.ConstArbol.FormTipoPago instance) : 
                    base(instance) {
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsCurrent() {
                // Undetoured FormTipoPago members run normally.
                ShimFormTipoPago.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.CurrentProxy;
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsNotImplemented() {
                // Undetoured FormTipoPago members throw.
                ShimFormTipoPago.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.NotImplemented;
            }
            
            /// <summary>
            /// Fallback setter for FormTipoPago.
            /// </summary>
            public static IShimBehavior Behavior {
                set {
                    // Registered for typeof(FormTipoPago).
                    ShimBehaviors.AttachToType(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormTipoPago), value);
                }
            }
            
            /// <summary>
            /// Replaces the parameterless FormTipoPago constructor. The action receives the new
            /// object.
            /// </summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<global::Soltenix.Comun.Constantes.ConstArbol.FormTipoPago> Constructor {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute(".ctor", 20)]
                set {
                    // The null target and empty Type[] make the constructor detour type-wide.
                    ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormTipoPago), null, ".ctor", typeof(void), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// LabelFormulario detour for the wrapped FormTipoPago.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> LabelFormularioGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                set {
                    // Scoped to base.Instance through Uncurrify.
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormTipoPago), base.Instance, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// Titulo detour for the wrapped FormTipoPago.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> TituloGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                set {
                    // Example: shim.TituloGet = () => "TP" affects shim.Instance only.
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormTipoPago), base.Instance, "get_Titulo", typeof(string), new global::System.Type[0]);
                }
            }

            /// <summary>
            /// Type-wide detours for FormTipoPago.
            /// </summary>
            public static class AllInstances {
                
                /// <summary>
                /// Receives each FormTipoPago whose LabelFormulario is read.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormTipoPago, string> LabelFormularioGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                    set {
                        // Registered with no target object.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormTipoPago), null, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                    }
                }
                
                /// <summary>
                /// Receives each FormTipoPago whose Titulo is read.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormTipoPago, string> TituloGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                    set {
                        // Type-wide get_Titulo registration.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormTipoPago), null, "get_Titulo", typeof(string), new global::System.Type[0]);
                    }
                }
            }
        }
        
        /// <summary>
        /// Correcciones de compatibilidad (shim) de FormValesSeries
        /// </summary>
        [Microsoft.QualityTools.Testing.Fakes.Shims.ShimClassAttribute(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormValesSeries))]
        [global::System.Diagnostics.DebuggerDisplay("Correcciones de compatibilidad (shim) de FormValesSeries")]
        public class ShimFormValesSeries : ShimBase<global::Soltenix.Comun.Constantes.ConstArbol.FormValesSeries> {
            
            /// <summary>
            /// Fresh FormValesSeries for per-object detours.
            /// </summary>
            public ShimFormValesSeries() {
            }
            
            /// <summary>
            /// Wraps an existing FormValesSeries.
            /// </summary>
            public ShimFormValesSeries(global::Soltenix.Comun.Constantes.ConstArbol.FormValesSeries instance) : 
                    base(instance) {
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsCurrent() {
                // Undetoured FormValesSeries members run their real code.
                ShimFormValesSeries.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.CurrentProxy;
            }
            
            /// <summary>
            /// Define el comportamiento del shim en los métodos no administrados y no implementados.
            /// </summary>
            public static void BehaveAsNotImplemented() {
                // Undetoured FormValesSeries members throw.
                ShimFormValesSeries.Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.NotImplemented;
            }
            
            /// <summary>
            /// Fallback setter for FormValesSeries.
            /// </summary>
            public static IShimBehavior Behavior {
                set {
                    // Registered for typeof(FormValesSeries).
                    ShimBehaviors.AttachToType(typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormValesSeries), value);
                }
            }
            
            /// <summary>
            /// Replaces the parameterless FormValesSeries constructor for every new object.
            /// </summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<global::Soltenix.Comun.Constantes.ConstArbol.FormValesSeries> Constructor {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute(".ctor", 20)]
                set {
                    // Only the no-argument constructor matches this empty Type[].
                    ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormValesSeries), null, ".ctor", typeof(void), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// LabelFormulario detour for the wrapped FormValesSeries.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> LabelFormularioGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                set {
                    // Bound to base.Instance through Uncurrify.
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormValesSeries), base.Instance, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                }
            }
            
            /// <summary>
            /// Titulo detour for the wrapped FormValesSeries.
            /// </summary>
            public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> TituloGet {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                set {
                    // Example: shim.TituloGet = () => "VS" makes shim.Instance report "VS".
                    ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormValesSeries), base.Instance, "get_Titulo", typeof(string), new global::System.Type[0]);
                }
            }

            /// <summary>
            /// Type-wide detours for FormValesSeries. They last until the ShimsContext is disposed.
            /// </summary>
            public static class AllInstances {
                
                /// <summary>
                /// Receives each FormValesSeries whose LabelFormulario is read.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormValesSeries, string> LabelFormularioGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_LabelFormulario", 20)]
                    set {
                        // The null target covers the whole type.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormValesSeries), null, "get_LabelFormulario", typeof(string), new global::System.Type[0]);
                    }
                }
                
                /// <summary>
                /// Receives each FormValesSeries whose Titulo is read.
                /// </summary>
                public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Constantes.ConstArbol.FormValesSeries, string> TituloGet {
                    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("get_Titulo", 20)]
                    set {
                        // Type-wide get_Titulo detour, the last registration in this file.
                        ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Constantes.ConstArbol.FormValesSeries), null, "get_Titulo", typeof(string), new global::System.Type[0]);
                    }
                }
            }
        }
    }
}
