/*
 * Detours the int constructor and instance methods of ClienteWebApiSfe in two scopes. Members on a
 * ShimClienteWebApiSfe object pass this.Instance to ShimRuntime, so their delegates replace calls
 * on that one client only. Members of the nested AllInstances class pass null, so they apply to
 * every client. Instance-scoped delegates leave out the client argument and are adapted with
 * FakesExtensions.Uncurrify before registration, while AllInstances delegates take the client as
 * their first argument. Post, PostOpe, PostVerifPaquete and Put are generic in T and are set
 * through methods that supply typeof(T).
 */
namespace Soltenix.Comun.Sfe.Fakes
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Diagnostics;
    using Microsoft.QualityTools.Testing.Fakes;
    using Microsoft.QualityTools.Testing.Fakes.Shims;


    /// <summary>
    /// Correcciones de compatibilidad (shim) de ClienteWebApiSfe.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Diagnostics.DebuggerDisplayAttribute("Correcciones de compatibilidad (shim) de ClienteWebApiSfe")]
    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimClassAttribute(typeof(global::Soltenix.Comun.Sfe.ClienteWebApiSfe))]
    public class ShimClienteWebApiSfe : Microsoft.QualityTools.Testing.Fakes.Shims.ShimBase<global::Soltenix.Comun.Sfe.ClienteWebApiSfe>
    {
        /// <summary>
        /// No instance is given, so ShimBase's parameterless constructor decides which object this
        /// shim refers to.
        /// </summary>
        public ShimClienteWebApiSfe()
        {
        }

        /// <summary>
        /// Wraps an existing client, so later instance-level setters on this shim act on that
        /// object through this.Instance.
        /// </summary>
        public ShimClienteWebApiSfe(global::Soltenix.Comun.Sfe.ClienteWebApiSfe instance) : 
                base(instance)
        {
        }
        
        public static void BehaveAsCurrent()
        {
            // Sets the type-wide behavior through the Behavior setter.
            Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.CurrentProxy;
        }
        
        public static void BehaveAsNotImplemented()
        {
            // Once this is set, members of ClienteWebApiSfe without a delegate throw instead of
            // running real code.
            Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.NotImplemented;
        }
        
        public static Microsoft.QualityTools.Testing.Fakes.Shims.IShimBehavior Behavior
        {
            set
            {
                // Applies to the whole type, whichever shim object performs the assignment.
                Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.AttachToType(typeof(global::Soltenix.Comun.Sfe.ClienteWebApiSfe), value);
            }
        }
        
        /// <summary>
        /// The delegate receives the client under construction and the int constructor argument.
        /// The null instance below makes it apply to every client built with that constructor.
        /// </summary>
        public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<global::Soltenix.Comun.Sfe.ClienteWebApiSfe, int> ConstructorInt32
        {
            [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute(".ctor", 20)]
            set
            {
                Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicInstance(((System.Delegate)(value)), typeof(global::Soltenix.Comun.Sfe.ClienteWebApiSfe), null, ".ctor", typeof(void), new System.Type[] {
                            typeof(int)});
            }
        }
        
        /// <summary>
        /// An instance property, unlike the AllInstances version. The delegate takes only Get's
        /// three arguments (string, string, bool) and returns its string result.
        /// </summary>
        public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string, string, bool, string> GetStringStringBoolean
        {
            [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("Get", 20)]
            set
            {
                // Uncurrify turns the three-argument delegate into one that also accepts the
                // client first, which is the shape the runtime registers. this.Instance limits the
                // detour to the wrapped client.
                Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicInstance(((System.Delegate)(Microsoft.QualityTools.Testing.Fakes.FakesExtensions.Uncurrify<global::Soltenix.Comun.Sfe.ClienteWebApiSfe, string, string, bool, string>(value))), typeof(global::Soltenix.Comun.Sfe.ClienteWebApiSfe), this.Instance, "Get", typeof(string), new System.Type[] {
                            typeof(string),
                            typeof(string),
                            typeof(bool)});
            }
        }
        
        /// <summary>
        /// Every member here registers with a null instance, so each detour covers calls on any
        /// ClienteWebApiSfe.
        /// </summary>
        public static class AllInstances
        {
            /// <summary>
            /// The delegate's first argument is the client the call was made on, which lets one
            /// delegate treat each object differently.
            /// </summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Sfe.ClienteWebApiSfe, string, string, bool, string> GetStringStringBoolean
            {
                [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("Get", 20)]
                set
                {
                    Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicInstance(((System.Delegate)(value)), typeof(global::Soltenix.Comun.Sfe.ClienteWebApiSfe), null, "Get", typeof(string), new System.Type[] {
                                typeof(string),
                                typeof(string),
                                typeof(bool)});
                }
            }

            [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("Post", 20)]
            public static void PostOf1StringM0StringBoolean<T>(Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Sfe.ClienteWebApiSfe, string, T, string, bool, string> shim)
            {
                // One type argument closes Post<T>, so the detour applies to the form with this T.
                System.Type[] typeArguments = new System.Type[] {
                        typeof(T)};
                // The parameter array (string, T, string, bool) with a string result identifies
                // Post. PostOpe and PostVerifPaquete use the same shape and differ only by name.
                Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetGenericShimPublicInstance(shim, typeof(global::Soltenix.Comun.Sfe.ClienteWebApiSfe), null, "Post", typeArguments, typeof(string), new System.Type[] {
                            typeof(string),
                            typeof(T),
                            typeof(string),
                            typeof(bool)});
            }

            [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("PostOpe", 20)]
            public static void PostOpeOf1StringM0StringBoolean<T>(Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Sfe.ClienteWebApiSfe, string, T, string, bool, string> shim)
            {
                System.Type[] typeArguments = new System.Type[] {
                        typeof(T)};
                Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetGenericShimPublicInstance(shim, typeof(global::Soltenix.Comun.Sfe.ClienteWebApiSfe), null, "PostOpe", typeArguments, typeof(string), new System.Type[] {
                            typeof(string),
                            typeof(T),
                            typeof(string),
                            typeof(bool)});
            }

            [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("PostVerifPaquete", 20)]
            public static void PostVerifPaqueteOf1StringM0StringBoolean<T>(Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Sfe.ClienteWebApiSfe, string, T, string, bool, string> shim)
            {
                System.Type[] typeArguments = new System.Type[] {
                        typeof(T)};
                Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetGenericShimPublicInstance(shim, typeof(global::Soltenix.Comun.Sfe.ClienteWebApiSfe), null, "PostVerifPaquete", typeArguments, typeof(string), new System.Type[] {
                            typeof(string),
                            typeof(T),
                            typeof(string),
                            typeof(bool)});
            }

            /// <summary>
            /// Put has three parameters, (string, T, string), with no bool, unlike the three Post
            /// methods.
            /// </summary>
            [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("Put", 20)]
            public static void PutOf1StringM0String<T>(Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Sfe.ClienteWebApiSfe, string, T, string, string> shim)
            {
                System.Type[] typeArguments = new System.Type[] {
                        typeof(T)};
                Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetGenericShimPublicInstance(shim, typeof(global::Soltenix.Comun.Sfe.ClienteWebApiSfe), null, "Put", typeArguments, typeof(string), new System.Type[] {
                            typeof(string),
                            typeof(T),
                            typeof(string)});
            }
        }

        /// <summary>
        /// Instance version of Post: the delegate leaves out the client, and the detour is limited
        /// to this shim's client.
        /// </summary>
        [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("Post", 20)]
        public void PostOf1StringM0StringBoolean<T>(Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string, T, string, bool, string> shim)
        {
            System.Type[] typeArguments = new System.Type[] {
                    typeof(T)};
            // For T = int, the Func<string, int, string, bool, string> becomes a delegate taking
            // ClienteWebApiSfe first, and it is registered with type argument int for
            // this.Instance only.
            Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetGenericShimPublicInstance(Microsoft.QualityTools.Testing.Fakes.FakesExtensions.Uncurrify<global::Soltenix.Comun.Sfe.ClienteWebApiSfe, string, T, string, bool, string>(shim), typeof(global::Soltenix.Comun.Sfe.ClienteWebApiSfe), this.Instance, "Post", typeArguments, typeof(string), new System.Type[] {
                        typeof(string),
                        typeof(T),
                        typeof(string),
                        typeof(bool)});
        }

        [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("PostOpe", 20)]
        public void PostOpeOf1StringM0StringBoolean<T>(Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string, T, string, bool, string> shim)
        {
            System.Type[] typeArguments = new System.Type[] {
                    typeof(T)};
            // Adapts the delegate the same way as Post, but the method name selects PostOpe.
            Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetGenericShimPublicInstance(Microsoft.QualityTools.Testing.Fakes.FakesExtensions.Uncurrify<global::Soltenix.Comun.Sfe.ClienteWebApiSfe, string, T, string, bool, string>(shim), typeof(global::Soltenix.Comun.Sfe.ClienteWebApiSfe), this.Instance, "PostOpe", typeArguments, typeof(string), new System.Type[] {
                        typeof(string),
                        typeof(T),
                        typeof(string),
                        typeof(bool)});
        }

        [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("PostVerifPaquete", 20)]
        public void PostVerifPaqueteOf1StringM0StringBoolean<T>(Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string, T, string, bool, string> shim)
        {
            System.Type[] typeArguments = new System.Type[] {
                    typeof(T)};
            // Adapts the delegate the same way as Post, but the method name selects
            // PostVerifPaquete.
            Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetGenericShimPublicInstance(Microsoft.QualityTools.Testing.Fakes.FakesExtensions.Uncurrify<global::Soltenix.Comun.Sfe.ClienteWebApiSfe, string, T, string, bool, string>(shim), typeof(global::Soltenix.Comun.Sfe.ClienteWebApiSfe), this.Instance, "PostVerifPaquete", typeArguments, typeof(string), new System.Type[] {
                        typeof(string),
                        typeof(T),
                        typeof(string),
                        typeof(bool)});
        }

        /// <summary>
        /// Instance version of Put: the same Uncurrify adaptation over the three-parameter shape.
        /// </summary>
        [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("Put", 20)]
        public void PutOf1StringM0String<T>(Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string, T, string, string> shim)
        {
            System.Type[] typeArguments = new System.Type[] {
                    typeof(T)};
            Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetGenericShimPublicInstance(Microsoft.QualityTools.Testing.Fakes.FakesExtensions.Uncurrify<global::Soltenix.Comun.Sfe.ClienteWebApiSfe, string, T, string, string>(shim), typeof(global::Soltenix.Comun.Sfe.ClienteWebApiSfe), this.Instance, "Put", typeArguments, typeof(string), new System.Type[] {
                        typeof(string),
                        typeof(T),
                        typeof(string)});
        }
    }
}
