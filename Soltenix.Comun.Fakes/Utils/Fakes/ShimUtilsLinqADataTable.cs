/*
 * Lets a test replace methods of the generic UtilsLinqADataTable<T>, either on one wrapped object
 * or on every object of a closed type. The instance properties take a delegate without the
 * receiver, convert it with Uncurrify, and register it against base.Instance, so only that object
 * is detoured. The AllInstances properties pass a receiver-first delegate directly, with a null
 * instance. Behavior, BehaveAsCurrent and BehaveAsNotImplemented set the fallback for members that
 * have no delegate, attached to typeof(UtilsLinqADataTable<T>). Every registration names the
 * method, return type and parameter types, and is scoped to the T this shim class is closed over.
 */
#pragma warning disable 1591

namespace Soltenix.Comun.Utils.Fakes
{
    using Soltenix.Comun;
    using Microsoft.QualityTools.Testing.Fakes.Shims;
    using System;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using System.Collections;
    using System.Data;
    using System.Drawing.Printing;
    using System.Drawing.Imaging;
    using ZXing;
    using ZXing.Common;
    
    
    /// <summary>
    /// Correcciones de compatibilidad (shim) para UtilsLinqADataTable`1
    /// </summary>
    [ShimClassAttribute(typeof(Soltenix.Comun.Utils.UtilsLinqADataTable<>))]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Diagnostics.DebuggerDisplay("Correcciones de compatibilidad (shim) de UtilsLinqADataTable`1")]
    public class ShimUtilsLinqADataTable<T> : ShimBase<global::Soltenix.Comun.Utils.UtilsLinqADataTable<T>>
    {
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ShimUtilsLinqADataTable{T}"/> class.
        /// </summary>
        public ShimUtilsLinqADataTable() : 
                base()
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ShimUtilsLinqADataTable{T}"/> class.
        /// </summary>
        /// <param name="instance">The instance.</param>
        public ShimUtilsLinqADataTable(global::Soltenix.Comun.Utils.UtilsLinqADataTable<T> instance) : 
                base(instance)
        {
        }
        
        /// <summary>
        /// Changes the type behavior to be the current implementation.
        /// </summary>
        public static void BehaveAsCurrent()
        {
            // Sets ShimBehaviors.CurrentProxy through the Behavior setter, so this closed type's
            // fallback follows the shim behavior that ShimBehaviors currently holds.
            Behavior = ShimBehaviors.CurrentProxy;
        }
        
        /// <summary>
        /// Changes the type behavior to the not implemented behavior.
        /// </summary>
        public static void BehaveAsNotImplemented()
        {
            // With NotImplemented attached, calling a member of this closed type that has no
            // registered delegate fails instead of running the real code.
            Behavior = ShimBehaviors.NotImplemented;
        }
        
        /// <summary>
        /// Sets the type behavior.
        /// </summary>
        public static Microsoft.QualityTools.Testing.Fakes.Shims.IShimBehavior Behavior
        {
            // Write-only: ShimBehaviors keeps the behavior against the type rather than in this
            // class, so there is nothing to read back.
            set
            {
                // typeof names the closed type, so setting Behavior on
                // ShimUtilsLinqADataTable<int> targets UtilsLinqADataTable<int>, and each T needs
                // its own call.
                ShimBehaviors.AttachToType(typeof(global::Soltenix.Comun.Utils.UtilsLinqADataTable<T>), value);
            }
        }
        
        /// <summary>
        /// Sets the shim implementation for the <see cref="Soltenix.Comun.Utils.UtilsLinqADataTable`1" /> constructor.
        /// </summary>
        public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<global::Soltenix.Comun.Utils.UtilsLinqADataTable<T>> Constructor
        {
            // Static, so the constructor detour covers every new UtilsLinqADataTable<T>. The
            // delegate receives the object being constructed.
            [ShimMethodAttribute(".ctor", 20)]
            set
            {
                // An empty Type array and a void return select the parameterless constructor,
                // which is named .ctor in metadata. The null instance makes it apply to all
                // instances.
                ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Utils.UtilsLinqADataTable<T>), null, ".ctor", typeof(void), new Type[] {});
            }
        }
        
        /// <summary>
        /// Sets the shim implementation for the <see cref="Soltenix.Comun.Utils.UtilsLinqADataTable`1.ExtendTable(System.Data.DataTable,System.Type)" /> method.
        /// </summary>
        public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::System.Data.DataTable, global::System.Type, global::System.Data.DataTable> ExtendTableDataTableType
        {
            // Instance-scoped: the delegate omits the receiver, taking the DataTable and Type
            // arguments and returning a DataTable.
            [ShimMethodAttribute("ExtendTable", 20)]
            set
            {
                // Uncurrify turns the delegate into one whose first parameter is the receiver, the
                // shape ShimRuntime expects. Passing base.Instance limits the detour to this
                // shim's object, so other instances keep running ExtendTable normally.
                ShimRuntime.SetShimPublicInstance(global::Microsoft.QualityTools.Testing.Fakes.FakesExtensions.Uncurrify<global::Soltenix.Comun.Utils.UtilsLinqADataTable<T>, global::System.Data.DataTable, global::System.Type, global::System.Data.DataTable>(value), typeof(global::Soltenix.Comun.Utils.UtilsLinqADataTable<T>), (global::Soltenix.Comun.Utils.UtilsLinqADataTable<T>)base.Instance, "ExtendTable", typeof(global::System.Data.DataTable), new Type[] {
                        typeof(global::System.Data.DataTable), 
                        typeof(global::System.Type)});
            }
        }
        
        /// <summary>
        /// Sets the shim implementation for the <see cref="Soltenix.Comun.Utils.UtilsLinqADataTable`1.Shred(System.Collections.Generic.IEnumerable{T},System.Data.DataTable,System.Nullable{System.Data.LoadOption})" /> method.
        /// </summary>
        public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::System.Collections.Generic.IEnumerable<T>, global::System.Data.DataTable, global::System.Nullable<global::System.Data.LoadOption>, global::System.Data.DataTable> ShredIEnumerableOfT0DataTableNullableOfLoadOption
        {
            // The delegate for Shred takes the sequence of T, a DataTable and a nullable
            // LoadOption, and returns a DataTable.
            [ShimMethodAttribute("Shred", 20)]
            set
            {
                // The third Type entry is Nullable<LoadOption>, not LoadOption, so that it matches
                // Shred's signature. For example, the delegate (items, table, opt) => table hands
                // back the table it was given, for this object only.
                ShimRuntime.SetShimPublicInstance(global::Microsoft.QualityTools.Testing.Fakes.FakesExtensions.Uncurrify<global::Soltenix.Comun.Utils.UtilsLinqADataTable<T>, global::System.Collections.Generic.IEnumerable<T>, global::System.Data.DataTable, global::System.Nullable<global::System.Data.LoadOption>, global::System.Data.DataTable>(value), typeof(global::Soltenix.Comun.Utils.UtilsLinqADataTable<T>), (global::Soltenix.Comun.Utils.UtilsLinqADataTable<T>)base.Instance, "Shred", typeof(global::System.Data.DataTable), new Type[] {
                        typeof(global::System.Collections.Generic.IEnumerable<T>), 
                        typeof(global::System.Data.DataTable), 
                        typeof(global::System.Nullable<global::System.Data.LoadOption>)});
            }
        }
        
        /// <summary>
        /// Sets the shim implementation for the <see cref="Soltenix.Comun.Utils.UtilsLinqADataTable`1.ShredObject(System.Data.DataTable,T)" /> method.
        /// </summary>
        public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::System.Data.DataTable, T, object[]> ShredObjectDataTableT0
        {
            // ShredObject takes a DataTable and one T and returns object[]. The T is the type
            // argument this shim class is closed over.
            [ShimMethodAttribute("ShredObject", 20)]
            set
            {
                // typeof(T) resolves to the closed argument, so with T = string the parameter
                // array becomes {DataTable, string}. The return type object[] must match the
                // Func's last type argument.
                ShimRuntime.SetShimPublicInstance(global::Microsoft.QualityTools.Testing.Fakes.FakesExtensions.Uncurrify<global::Soltenix.Comun.Utils.UtilsLinqADataTable<T>, global::System.Data.DataTable, T, object[]>(value), typeof(global::Soltenix.Comun.Utils.UtilsLinqADataTable<T>), (global::Soltenix.Comun.Utils.UtilsLinqADataTable<T>)base.Instance, "ShredObject", typeof(object[]), new Type[] {
                        typeof(global::System.Data.DataTable), 
                        typeof(T)});
            }
        }
        
        /// <summary>
        /// Sets the shim implementation for the <see cref="Soltenix.Comun.Utils.UtilsLinqADataTable`1.ShredPrimitive(System.Collections.Generic.IEnumerable{T},System.Data.DataTable,System.Nullable{System.Data.LoadOption})" /> method.
        /// </summary>
        public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::System.Collections.Generic.IEnumerable<T>, global::System.Data.DataTable, global::System.Nullable<global::System.Data.LoadOption>, global::System.Data.DataTable> ShredPrimitiveIEnumerableOfT0DataTableNullableOfLoadOption
        {
            // ShredPrimitive has the same parameter list as Shred, so only the name string
            // separates the two detours.
            [ShimMethodAttribute("ShredPrimitive", 20)]
            set
            {
                // The same three parameter types as Shred, including Nullable<LoadOption>,
                // registered under the name ShredPrimitive for this object only.
                ShimRuntime.SetShimPublicInstance(global::Microsoft.QualityTools.Testing.Fakes.FakesExtensions.Uncurrify<global::Soltenix.Comun.Utils.UtilsLinqADataTable<T>, global::System.Collections.Generic.IEnumerable<T>, global::System.Data.DataTable, global::System.Nullable<global::System.Data.LoadOption>, global::System.Data.DataTable>(value), typeof(global::Soltenix.Comun.Utils.UtilsLinqADataTable<T>), (global::Soltenix.Comun.Utils.UtilsLinqADataTable<T>)base.Instance, "ShredPrimitive", typeof(global::System.Data.DataTable), new Type[] {
                        typeof(global::System.Collections.Generic.IEnumerable<T>), 
                        typeof(global::System.Data.DataTable), 
                        typeof(global::System.Nullable<global::System.Data.LoadOption>)});
            }
        }
        
        /// <summary>
        /// Holds receiver-first variants of the four instance setters above. Each takes the
        /// UtilsLinqADataTable&lt;T&gt; as its first argument and applies to every object of the
        /// closed type.
        /// </summary>
        public static class AllInstances
        {
            
            /// <summary>
            /// Sets the shim implementation for the <see cref="Soltenix.Comun.Utils.UtilsLinqADataTable`1.ExtendTable(System.Data.DataTable,System.Type)" /> method.
            /// </summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Utils.UtilsLinqADataTable<T>, global::System.Data.DataTable, global::System.Type, global::System.Data.DataTable> ExtendTableDataTableType
            {
                // The Func's first type argument is the receiver, so no Uncurrify conversion is
                // needed before registering.
                [ShimMethodAttribute("ExtendTable", 20)]
                set
                {
                    // A null instance replaces base.Instance here, which widens the ExtendTable
                    // detour from one object to all of them.
                    ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Utils.UtilsLinqADataTable<T>), null, "ExtendTable", typeof(global::System.Data.DataTable), new Type[] {
                            typeof(global::System.Data.DataTable), 
                            typeof(global::System.Type)});
                }
            }
            
            /// <summary>
            /// Sets the shim implementation for the <see cref="Soltenix.Comun.Utils.UtilsLinqADataTable`1.Shred(System.Collections.Generic.IEnumerable{T},System.Data.DataTable,System.Nullable{System.Data.LoadOption})" /> method.
            /// </summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Utils.UtilsLinqADataTable<T>, global::System.Collections.Generic.IEnumerable<T>, global::System.Data.DataTable, global::System.Nullable<global::System.Data.LoadOption>, global::System.Data.DataTable> ShredIEnumerableOfT0DataTableNullableOfLoadOption
            {
                // The delegate receives the receiver followed by Shred's three arguments and
                // returns a DataTable.
                [ShimMethodAttribute("Shred", 20)]
                set
                {
                    // The parameter list matches the instance-scoped Shred registration; only the
                    // null instance differs.
                    ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Utils.UtilsLinqADataTable<T>), null, "Shred", typeof(global::System.Data.DataTable), new Type[] {
                            typeof(global::System.Collections.Generic.IEnumerable<T>), 
                            typeof(global::System.Data.DataTable), 
                            typeof(global::System.Nullable<global::System.Data.LoadOption>)});
                }
            }
            
            /// <summary>
            /// Sets the shim implementation for the <see cref="Soltenix.Comun.Utils.UtilsLinqADataTable`1.ShredObject(System.Data.DataTable,T)" /> method.
            /// </summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Utils.UtilsLinqADataTable<T>, global::System.Data.DataTable, T, object[]> ShredObjectDataTableT0
            {
                // The receiver comes first, then the DataTable and the T item; the result is
                // object[].
                [ShimMethodAttribute("ShredObject", 20)]
                set
                {
                    // With a null instance, every object of this closed type runs the delegate for
                    // ShredObject.
                    ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Utils.UtilsLinqADataTable<T>), null, "ShredObject", typeof(object[]), new Type[] {
                            typeof(global::System.Data.DataTable), 
                            typeof(T)});
                }
            }
            
            /// <summary>
            /// Sets the shim implementation for the <see cref="Soltenix.Comun.Utils.UtilsLinqADataTable`1.ShredPrimitive(System.Collections.Generic.IEnumerable{T},System.Data.DataTable,System.Nullable{System.Data.LoadOption})" /> method.
            /// </summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<global::Soltenix.Comun.Utils.UtilsLinqADataTable<T>, global::System.Collections.Generic.IEnumerable<T>, global::System.Data.DataTable, global::System.Nullable<global::System.Data.LoadOption>, global::System.Data.DataTable> ShredPrimitiveIEnumerableOfT0DataTableNullableOfLoadOption
            {
                // The signature is the same as the Shred variant; the name ShredPrimitive selects
                // the other method.
                [ShimMethodAttribute("ShredPrimitive", 20)]
                set
                {
                    // A null instance with Nullable<LoadOption> as the third parameter applies the
                    // ShredPrimitive detour to all instances of the closed type.
                    ShimRuntime.SetShimPublicInstance(value, typeof(global::Soltenix.Comun.Utils.UtilsLinqADataTable<T>), null, "ShredPrimitive", typeof(global::System.Data.DataTable), new Type[] {
                            typeof(global::System.Collections.Generic.IEnumerable<T>), 
                            typeof(global::System.Data.DataTable), 
                            typeof(global::System.Nullable<global::System.Data.LoadOption>)});
                }
            }
        }
    }
}
#pragma warning restore 1591
