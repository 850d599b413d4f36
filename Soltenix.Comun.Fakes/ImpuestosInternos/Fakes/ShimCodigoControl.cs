/*
 * Detours public static methods of CodigoControl for tests. Each setter passes the delegate to
 * ShimRuntime.SetShimPublicStatic along with the target method's name, return type and exact
 * parameter types, which lets the runtime pick one specific overload. While a ShimsContext is
 * open, calls to that method run the delegate and return its result. The class has only static
 * members and a private constructor. Behavior, BehaveAsCurrent and BehaveAsNotImplemented set the
 * fallback for methods left without a delegate.
 */
namespace Soltenix.Comun.ImpuestosInternos.Fakes
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Diagnostics;
    using Microsoft.QualityTools.Testing.Fakes;
    using Microsoft.QualityTools.Testing.Fakes.Shims;


    /// <summary>
    /// Correcciones de compatibilidad (shim) de CodigoControl.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Diagnostics.DebuggerDisplayAttribute("Correcciones de compatibilidad (shim) de CodigoControl")]
    [Microsoft.QualityTools.Testing.Fakes.Shims.ShimClassAttribute(typeof(global::Soltenix.Comun.ImpuestosInternos.CodigoControl))]
    public sealed class ShimCodigoControl : Microsoft.QualityTools.Testing.Fakes.Shims.ShimBase
    {
        
        /// <summary>
        /// Private, so no object of this class can be created. The base receives the target type
        /// because the shim covers static members only and has no instance to bind.
        /// </summary>
        private ShimCodigoControl() : 
                base(typeof(global::Soltenix.Comun.ImpuestosInternos.CodigoControl))
        {
        }
        
        /// <summary>
        /// The delegate receives the decimal argument of Base64, and the string it returns becomes
        /// the method's result.
        /// </summary>
        public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<decimal, string> Base64Decimal
        {
            [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("Base64", 24)]
            set
            {
                // The name "Base64", the string return type and a one-element array holding
                // decimal together identify the method to detour.
                Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicStatic(((System.Delegate)(value)), typeof(global::Soltenix.Comun.ImpuestosInternos.CodigoControl), "Base64", typeof(string), new System.Type[] {
                            typeof(decimal)});
            }
        }
        
        public static void BehaveAsCurrent()
        {
            // Routes through the Behavior setter, so the type-wide attachment happens in one
            // place.
            Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.CurrentProxy;
        }
        
        public static void BehaveAsNotImplemented()
        {
            // Once this is set, CodigoControl methods with no delegate throw instead of running
            // their real code.
            Behavior = Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.NotImplemented;
        }
        
        public static Microsoft.QualityTools.Testing.Fakes.Shims.IShimBehavior Behavior
        {
            set
            {
                // Attaches to the CodigoControl type and not to a shim object. There is no getter,
                // so the current choice cannot be read back here.
                Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.AttachToType(typeof(global::Soltenix.Comun.ImpuestosInternos.CodigoControl), value);
            }
        }
        
        /// <summary>
        /// The delegate parameters follow the call order of Codigo_Control: string, int, string,
        /// string, decimal, string. The last type argument of the Func is the string it returns.
        /// </summary>
        public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string, int, string, string, decimal, string, string> Codigo_ControlStringInt32StringStringDecimalString
        {
            [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("Codigo_Control", 24)]
            set
            {
                // The six-entry array must list the parameter types in the same order as the
                // delegate, because that order is part of what selects the method.
                Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicStatic(((System.Delegate)(value)), typeof(global::Soltenix.Comun.ImpuestosInternos.CodigoControl), "Codigo_Control", typeof(string), new System.Type[] {
                            typeof(string),
                            typeof(int),
                            typeof(string),
                            typeof(string),
                            typeof(decimal),
                            typeof(string)});
            }
        }
        
        /// <summary>
        /// Covers the DecToHex overload taking (string, bool, bool) and returning string.
        /// </summary>
        public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string, bool, bool, string> DecToHexStringBooleanBoolean
        {
            [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("DecToHex", 24)]
            set
            {
                Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicStatic(((System.Delegate)(value)), typeof(global::Soltenix.Comun.ImpuestosInternos.CodigoControl), "DecToHex", typeof(string), new System.Type[] {
                            typeof(string),
                            typeof(bool),
                            typeof(bool)});
            }
        }
        
        /// <summary>
        /// Covers the Hexadecimal overload that takes one string.
        /// </summary>
        public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string, string> HexadecimalString
        {
            [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("Hexadecimal", 24)]
            set
            {
                Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicStatic(((System.Delegate)(value)), typeof(global::Soltenix.Comun.ImpuestosInternos.CodigoControl), "Hexadecimal", typeof(string), new System.Type[] {
                            typeof(string)});
            }
        }
        
        /// <summary>
        /// The delegate takes no arguments, and whatever it returns is handed back as the
        /// System.Array result of MatrizK.
        /// </summary>
        public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<System.Array> MatrizK
        {
            [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("MatrizK", 24)]
            set
            {
                // An empty Type array selects the MatrizK overload with no parameters.
                Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicStatic(((System.Delegate)(value)), typeof(global::Soltenix.Comun.ImpuestosInternos.CodigoControl), "MatrizK", typeof(System.Array), new System.Type[0]);
            }
        }
        
        /// <summary>
        /// Has the same shape as MatrizK: no parameters and a System.Array result.
        /// </summary>
        public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<System.Array> MatrizP
        {
            [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("MatrizP", 24)]
            set
            {
                Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicStatic(((System.Delegate)(value)), typeof(global::Soltenix.Comun.ImpuestosInternos.CodigoControl), "MatrizP", typeof(System.Array), new System.Type[0]);
            }
        }
        
        /// <summary>
        /// Covers the RC4 overload taking (string, string, bool) and returning string.
        /// </summary>
        public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string, string, bool, string> RC4StringStringBoolean
        {
            [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("RC4", 24)]
            set
            {
                Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicStatic(((System.Delegate)(value)), typeof(global::Soltenix.Comun.ImpuestosInternos.CodigoControl), "RC4", typeof(string), new System.Type[] {
                            typeof(string),
                            typeof(string),
                            typeof(bool)});
            }
        }
        
        /// <summary>
        /// Covers the Reverse_str overload that takes one string.
        /// </summary>
        public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string, string> Reverse_strString
        {
            [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("Reverse_str", 24)]
            set
            {
                Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicStatic(((System.Delegate)(value)), typeof(global::Soltenix.Comun.ImpuestosInternos.CodigoControl), "Reverse_str", typeof(string), new System.Type[] {
                            typeof(string)});
            }
        }
        
        /// <summary>
        /// Three properties here detour the same method name, ToNumBase, and each suffix names a
        /// parameter list. Setting this one affects only ToNumBase(string, int). A call to
        /// ToNumBase(string, int, bool) still goes to ToNumBaseStringInt32Boolean's delegate or to
        /// the type-wide behavior.
        /// </summary>
        public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string, int, string> ToNumBaseStringInt32
        {
            [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("ToNumBase", 24)]
            set
            {
                // A two-entry array of string and int picks the two-parameter ToNumBase.
                Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicStatic(((System.Delegate)(value)), typeof(global::Soltenix.Comun.ImpuestosInternos.CodigoControl), "ToNumBase", typeof(string), new System.Type[] {
                            typeof(string),
                            typeof(int)});
            }
        }
        
        public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string, int, bool, string> ToNumBaseStringInt32Boolean
        {
            [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("ToNumBase", 24)]
            set
            {
                // A three-entry array selects ToNumBase(string, int, bool).
                Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicStatic(((System.Delegate)(value)), typeof(global::Soltenix.Comun.ImpuestosInternos.CodigoControl), "ToNumBase", typeof(string), new System.Type[] {
                            typeof(string),
                            typeof(int),
                            typeof(bool)});
            }
        }
        
        public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string, int, bool, bool, string> ToNumBaseStringInt32BooleanBoolean
        {
            [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("ToNumBase", 24)]
            set
            {
                // A four-entry array selects ToNumBase(string, int, bool, bool), the longest of
                // the three overloads.
                Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicStatic(((System.Delegate)(value)), typeof(global::Soltenix.Comun.ImpuestosInternos.CodigoControl), "ToNumBase", typeof(string), new System.Type[] {
                            typeof(string),
                            typeof(int),
                            typeof(bool),
                            typeof(bool)});
            }
        }
        
        /// <summary>
        /// Like MatrizK and MatrizP, VectorInvertir takes no parameters and returns System.Array.
        /// </summary>
        public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<System.Array> VectorInvertir
        {
            [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("VectorInvertir", 24)]
            set
            {
                Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicStatic(((System.Delegate)(value)), typeof(global::Soltenix.Comun.ImpuestosInternos.CodigoControl), "VectorInvertir", typeof(System.Array), new System.Type[0]);
            }
        }
        
        /// <summary>
        /// Covers the Verhoeff overload that takes one string and returns string.
        /// </summary>
        public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string, string> VerhoeffString
        {
            [Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("Verhoeff", 24)]
            set
            {
                Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicStatic(((System.Delegate)(value)), typeof(global::Soltenix.Comun.ImpuestosInternos.CodigoControl), "Verhoeff", typeof(string), new System.Type[] {
                            typeof(string)});
            }
        }
    }
}
