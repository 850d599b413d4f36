using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.QualityTools.Testing.Fakes;

namespace Soltenix.Comun.Utils.Fakes
{
    /// <summary>Correcciones de compatibilidad (shim) de CustomLINQtoDataSetMethods</summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimClassAttribute(typeof(global::Soltenix.Comun.Utils.CustomLINQtoDataSetMethods))]
    [global::System.Diagnostics.DebuggerDisplay("Correcciones de compatibilidad (shim) de CustomLINQtoDataSetMethods")]
    public sealed class ShimCustomLINQtoDataSetMethods : global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimBase {
        /// <summary>
        /// The constructor is private because only static methods are shimmed here. The base
        /// records the target type for behavior and registration.
        /// </summary>
        private ShimCustomLINQtoDataSetMethods() : 
                base(typeof(global::Soltenix.Comun.Utils.CustomLINQtoDataSetMethods)) {
        }
        
        /// <summary>Ajusta su comportamiento actual al de la dependencia actual.  Todas las llamadas a métodos agregados mediante shim se direccionarán a su implementación original.</summary>
        public static void BehaveAsCurrent() {
            Behavior = global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.CurrentProxy;
        }
        
        /// <summary>Establece el comportamiento predeterminado aplicado por los llamadas a métodos que no estén sujetos a shims.</summary>
        public static void BehaveAsNotImplemented() {
            Behavior = global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.NotImplemented;
        }
        
        
        /// <summary>Cambia el comportamiento predeterminado de las llamadas a métodos que no están sujetos a shims.</summary>
        public static global::Microsoft.QualityTools.Testing.Fakes.Shims.IShimBehavior Behavior {
            set {
                // Attaching here covers both CopyToDataTable overloads for any type argument that
                // has no shim of its own.
                global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.AttachToType(typeof(global::Soltenix.Comun.Utils.CustomLINQtoDataSetMethods), value);
            }
        }
        
        /// <summary>Establece el destino de las llamadas a shim del método <see cref="M:Soltenix.Comun.Utils.CustomLINQtoDataSetMethods.CopyToDataTable``1(System.Collections.Generic.IEnumerable{``0})" />.</summary>
        [global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("CopyToDataTable", 24)]
        public static void CopyToDataTableOf1IEnumerableOfM0<T>(FakesDelegates.Func<System.Collections.Generic.IEnumerable<T>, System.Data.DataTable> shim) {
            // Both overloads share the name CopyToDataTable. Only this one-element Type array
            // holding IEnumerable<T> selects the single-argument form. The detour is registered
            // for this T alone.
            global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetGenericShimPublicStatic(shim, typeof(global::Soltenix.Comun.Utils.CustomLINQtoDataSetMethods), "CopyToDataTable", new global::System.Type[] {
                        typeof(T)}, typeof(global::System.Data.DataTable), new global::System.Type[] {
                        typeof(global::System.Collections.Generic.IEnumerable<T>)});
        }
        
        /// <summary>Establece el destino de las llamadas a shim del método <see cref="M:Soltenix.Comun.Utils.CustomLINQtoDataSetMethods.CopyToDataTable``1(System.Collections.Generic.IEnumerable{``0},System.Data.DataTable,System.Nullable{System.Data.LoadOption})" />.</summary>
        [global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("CopyToDataTable", 24)]
        public static void CopyToDataTableOf1IEnumerableOfM0DataTableNullableOfLoadOption<T>(FakesDelegates.Func<System.Collections.Generic.IEnumerable<T>, System.Data.DataTable, System.Nullable<System.Data.LoadOption>, System.Data.DataTable> shim) {
            // This shims the three-parameter overload that takes IEnumerable<T>, DataTable and
            // LoadOption?. Setting it leaves the one-argument overload running the real code, and
            // the reverse also holds. The delegate receives the nullable exactly as the caller
            // passed it, including null.
            global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetGenericShimPublicStatic(shim, typeof(global::Soltenix.Comun.Utils.CustomLINQtoDataSetMethods), "CopyToDataTable", new global::System.Type[] {
                        typeof(T)}, typeof(global::System.Data.DataTable), new global::System.Type[] {
                        typeof(global::System.Collections.Generic.IEnumerable<T>), 
                        typeof(global::System.Data.DataTable), 
                        typeof(global::System.Nullable<global::System.Data.LoadOption>)});
        }
    }
}
