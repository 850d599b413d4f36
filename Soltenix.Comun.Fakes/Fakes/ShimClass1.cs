/*
 * Detours the constructor of Class1 under Microsoft Fakes. The static Behavior setters choose what
 * Class1 members without a delegate do, and Constructor swaps the parameterless constructor body
 * for a test delegate. Every setter registers with the Fakes runtime, which only routes calls
 * while a ShimsContext is open.
 */
namespace Soltenix.Comun.Fakes
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Diagnostics;
    using Microsoft.QualityTools.Testing.Fakes;
    using Microsoft.QualityTools.Testing.Fakes.Shims;


    /// <summary>
    /// Correcciones de compatibilidad (shim) de Class1.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Diagnostics.DebuggerDisplayAttribute("Correcciones de compatibilidad (shim) de Class1")]
    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimClassAttribute(typeof(global::Soltenix.Comun.Class1))]
    public class ShimClass1 : Microsoft.QualityTools.Testing.Fakes.Shims.ShimBase<global::Soltenix.Comun.Class1>
    {
        public ShimClass1()
        {
        }

        /// <summary>
        /// Binds this shim to an existing Class1 object through ShimBase, so any detour scoped to
        /// the instance affects only that object.
        /// </summary>
        public ShimClass1(global::Soltenix.Comun.Class1 instance) : 
                base(instance)
        {
        }
        
        public static void BehaveAsCurrent()
        {
            // Goes through the Behavior setter, so this helper and a direct assignment both end in
            // the same AttachToType call.
            Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.CurrentProxy;
        }
        
        public static void BehaveAsNotImplemented()
        {
            Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.NotImplemented;
        }
        
        public static Microsoft.QualityTools.Testing.Fakes.Shims.IShimBehavior Behavior
        {
            set
            {
                // Write-only. The value is attached to the Class1 type itself and not to this shim
                // object, so it reaches every Class1 instance.
                Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.AttachToType(typeof(global::Soltenix.Comun.Class1), value);
            }
        }
        
        public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<Soltenix.Comun.Class1> Constructor
        {
            [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute(".ctor", 20)]
            set
            {
                // A null instance makes the detour cover construction of any Class1. The empty
                // Type array selects the constructor with no parameters. The delegate receives the
                // object being built.
                Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicInstance(((System.Delegate)(value)), typeof(global::Soltenix.Comun.Class1), null, ".ctor", typeof(void), new System.Type[0]);
            }
        }
    }
}
