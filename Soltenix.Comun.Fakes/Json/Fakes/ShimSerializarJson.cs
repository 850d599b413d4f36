/*
 * Detours static methods of SerializarJson for tests. DataTableToJson is set through a property
 * like other static shims. DesSerializar, DesSerializarList and the two Serializar overloads are
 * generic, so each is set through a generic method that passes typeof(TEntity) as the type
 * argument to ShimRuntime.SetGenericShimPublicStatic. A detour is therefore registered for one
 * closed form, such as DesSerializar<Cliente>, together with its parameter and return types. Calls
 * are routed only while a ShimsContext is open.
 */
namespace Soltenix.Comun.Json.Fakes
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Diagnostics;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using Microsoft.QualityTools.Testing.Fakes;
    using Microsoft.QualityTools.Testing.Fakes.Shims;


    /// <summary>
    /// Correcciones de compatibilidad (shim) de SerializarJson.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Diagnostics.DebuggerDisplayAttribute("Correcciones de compatibilidad (shim) de SerializarJson")]
    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimClassAttribute(typeof(global::Soltenix.Comun.Json.SerializarJson))]
    public sealed class ShimSerializarJson : Microsoft.QualityTools.Testing.Fakes.Shims.ShimBase
    {
        
        /// <summary>
        /// Private because this shim covers static members only; the base receives the target type
        /// instead of an instance.
        /// </summary>
        private ShimSerializarJson() : 
                base(typeof(global::Soltenix.Comun.Json.SerializarJson))
        {
        }
        
        public static void BehaveAsCurrent()
        {
            // Passes through the Behavior setter, the same path as a direct assignment.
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
                // Applies to SerializarJson as a whole. BehaveAsCurrent and BehaveAsNotImplemented
                // both arrive here.
                Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.AttachToType(typeof(global::Soltenix.Comun.Json.SerializarJson), value);
            }
        }
        
        /// <summary>
        /// The delegate receives the DataTable passed to DataTableToJson and returns the string
        /// that callers get.
        /// </summary>
        public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<System.Data.DataTable, string> DataTableToJsonDataTable
        {
            [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("DataTableToJson", 24)]
            set
            {
                Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicStatic(((System.Delegate)(value)), typeof(global::Soltenix.Comun.Json.SerializarJson), "DataTableToJson", typeof(string), new System.Type[] {
                            typeof(System.Data.DataTable)});
            }
        }
        
        [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("DesSerializarList", 24)]
        public static void DesSerializarListOf1String<TEntity>(Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string, System.Collections.Generic.IEnumerable<TEntity>> shim)
        {
            // Holds one type argument because these methods have a single generic parameter; it
            // closes the method before lookup.
            System.Type[] typeArguments = new System.Type[] {
                    typeof(TEntity)};
            // The return type given is IEnumerable<TEntity>, matching the delegate, and the
            // parameter array holds only string.
            Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetGenericShimPublicStatic(shim, typeof(global::Soltenix.Comun.Json.SerializarJson), "DesSerializarList", typeArguments, typeof(System.Collections.Generic.IEnumerable<TEntity>), new System.Type[] {
                        typeof(string)});
        }
        
        [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("DesSerializar", 24)]
        public static void DesSerializarOf1String<TEntity>(Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string, TEntity> shim)
        {
            System.Type[] typeArguments = new System.Type[] {
                    typeof(TEntity)};
            // Uses the same lookup as DesSerializarList, but the return type is TEntity itself.
            Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetGenericShimPublicStatic(shim, typeof(global::Soltenix.Comun.Json.SerializarJson), "DesSerializar", typeArguments, typeof(TEntity), new System.Type[] {
                        typeof(string)});
        }
        
        /// <summary>
        /// Serializar has two overloads: this one takes IEnumerable&lt;TEntity&gt;, and
        /// SerializarOf1M0 takes a single TEntity. The class constraint limits TEntity to reference
        /// types.
        /// </summary>
        [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("Serializar", 24)]
        public static void SerializarOf1IEnumerableOfM0<TEntity>(Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<System.Collections.Generic.IEnumerable<TEntity>, string> shim) where TEntity : class
        {
            System.Type[] typeArguments = new System.Type[] {
                    typeof(TEntity)};
            // The parameter array holds IEnumerable<TEntity>, which is what separates this
            // overload from the single-object one.
            Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetGenericShimPublicStatic(shim, typeof(global::Soltenix.Comun.Json.SerializarJson), "Serializar", typeArguments, typeof(string), new System.Type[] {
                        typeof(System.Collections.Generic.IEnumerable<TEntity>)});
        }
        
        [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("Serializar", 24)]
        public static void SerializarOf1M0<TEntity>(Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<TEntity, string> shim) where TEntity : class
        {
            System.Type[] typeArguments = new System.Type[] {
                    typeof(TEntity)};
            // The parameter array holds TEntity alone, which selects the single-object overload of
            // Serializar.
            Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetGenericShimPublicStatic(shim, typeof(global::Soltenix.Comun.Json.SerializarJson), "Serializar", typeArguments, typeof(string), new System.Type[] {
                        typeof(TEntity)});
        }
    }
}
