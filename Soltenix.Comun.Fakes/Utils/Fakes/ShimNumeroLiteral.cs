namespace Soltenix.Comun.Utils.Fakes
{
    using System;
    using System.Diagnostics;
    using Microsoft.QualityTools.Testing.Fakes;
    using Microsoft.QualityTools.Testing.Fakes.Instances;
    using Microsoft.QualityTools.Testing.Fakes.Shims;
    
    /// <summary>Correcciones de compatibilidad (shim) de NumeroLiteral</summary>
    [ShimClass(typeof(global::Soltenix.Comun.Utils.NumeroLiteral))]
    [DebuggerNonUserCode()]
    [DebuggerDisplay("Correcciones de compatibilidad (shim) de NumeroLiteral")]
    public class ShimNumeroLiteral : ShimBase<NumeroLiteral>
    {
        
        /// <summary>Añade un comportamiento de corrección de compatibilidad (shim) actual en esta instancia</summary>
        public ShimNumeroLiteral()
        {
        }
        
        /// <summary>Crea una nueva corrección de compatibilidad (shim) para la instancia especificada de NumeroLiteral</summary>
        /// <param name="instance">Instancia de Soltenix.Comun.Utils.NumeroLiteral en la que basar la corrección de compatibilidad (shim)</param>
        public ShimNumeroLiteral(NumeroLiteral instance) : 
                base(instance)
        {
        }
        
        /// <summary>Crea una nueva corrección de compatibilidad (shim) para todas las instancias de NumeroLiteral</summary>
        public static class AllInstances
        {
            /// <summary>Emula al método de instancia 'get_ApocoparUnoParteDecimal' para todas las instancias actuales y futuras de NumeroLiteral</summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<NumeroLiteral, bool> ApocoparUnoParteDecimalGet
            {
                // 20 is BindingFlags Instance (4) plus Public (16), the mask used by every public
                // instance member here. These properties only have a setter: assigning one
                // installs the detour, and it takes effect inside a ShimsContext, which removes it
                // when disposed.
                [ShimMethod("get_ApocoparUnoParteDecimal", 20)]
                set
                {
                    // A null instance makes the detour apply to every NumeroLiteral, including
                    // objects created after it is set. The delegate therefore gets the object as
                    // its first argument, so one replacement can still treat objects differently.
                    ShimRuntime.SetShimPublicInstance(value, typeof(NumeroLiteral), null, "get_ApocoparUnoParteDecimal", typeof(bool), new System.Type[0]);
                }
            }
            
            /// <summary>Emula al método de instancia 'set_ApocoparUnoParteDecimal' para todas las instancias actuales y futuras de NumeroLiteral</summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<NumeroLiteral, bool> ApocoparUnoParteDecimalSetBoolean
            {
                [ShimMethod("set_ApocoparUnoParteDecimal", 20)]
                set
                {
                    // The delegate replaces the whole setter, so the property's stored value is
                    // not updated unless the replacement stores it. A real getter called
                    // afterwards returns the earlier value.
                    ShimRuntime.SetShimPublicInstance(value, typeof(NumeroLiteral), null, "set_ApocoparUnoParteDecimal", typeof(void), new System.Type[] {
                            typeof(bool)});
                }
            }
            
            /// <summary>Emula al método de instancia 'get_ApocoparUnoParteEntera' para todas las instancias actuales y futuras de NumeroLiteral</summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<NumeroLiteral, bool> ApocoparUnoParteEnteraGet
            {
                [ShimMethod("get_ApocoparUnoParteEntera", 20)]
                set
                {
                    // Replacing the getter leaves the real setter in place. Values the code under
                    // test assigns are still stored, but the getter returns whatever the delegate
                    // gives unless both are shimmed.
                    ShimRuntime.SetShimPublicInstance(value, typeof(NumeroLiteral), null, "get_ApocoparUnoParteEntera", typeof(bool), new System.Type[0]);
                }
            }
            
            /// <summary>Emula al método de instancia 'set_ApocoparUnoParteEntera' para todas las instancias actuales y futuras de NumeroLiteral</summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<NumeroLiteral, bool> ApocoparUnoParteEnteraSetBoolean
            {
                [ShimMethod("set_ApocoparUnoParteEntera", 20)]
                set
                {
                    ShimRuntime.SetShimPublicInstance(value, typeof(NumeroLiteral), null, "set_ApocoparUnoParteEntera", typeof(void), new System.Type[] {
                            typeof(bool)});
                }
            }
            
            /// <summary>Emula al método de instancia 'get_ConvertirDecimales' para todas las instancias actuales y futuras de NumeroLiteral</summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<NumeroLiteral, bool> ConvertirDecimalesGet
            {
                [ShimMethod("get_ConvertirDecimales", 20)]
                set
                {
                    ShimRuntime.SetShimPublicInstance(value, typeof(NumeroLiteral), null, "get_ConvertirDecimales", typeof(bool), new System.Type[0]);
                }
            }
            
            /// <summary>Emula al método de instancia 'set_ConvertirDecimales' para todas las instancias actuales y futuras de NumeroLiteral</summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<NumeroLiteral, bool> ConvertirDecimalesSetBoolean
            {
                [ShimMethod("set_ConvertirDecimales", 20)]
                set
                {
                    ShimRuntime.SetShimPublicInstance(value, typeof(NumeroLiteral), null, "set_ConvertirDecimales", typeof(void), new System.Type[] {
                            typeof(bool)});
                }
            }
            
            /// <summary>Emula al método de instancia 'get_CultureInfo' para todas las instancias actuales y futuras de NumeroLiteral</summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<NumeroLiteral, System.Globalization.CultureInfo> CultureInfoGet
            {
                [ShimMethod("get_CultureInfo", 20)]
                set
                {
                    ShimRuntime.SetShimPublicInstance(value, typeof(NumeroLiteral), null, "get_CultureInfo", typeof(System.Globalization.CultureInfo), new System.Type[0]);
                }
            }
            
            /// <summary>Emula al método de instancia 'set_CultureInfo' para todas las instancias actuales y futuras de NumeroLiteral</summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<NumeroLiteral, System.Globalization.CultureInfo> CultureInfoSetCultureInfo
            {
                [ShimMethod("set_CultureInfo", 20)]
                set
                {
                    ShimRuntime.SetShimPublicInstance(value, typeof(NumeroLiteral), null, "set_CultureInfo", typeof(void), new System.Type[] {
                            typeof(System.Globalization.CultureInfo)});
                }
            }
            
            /// <summary>Emula al método de instancia 'get_Decimales' para todas las instancias actuales y futuras de NumeroLiteral</summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<NumeroLiteral, int> DecimalesGet
            {
                [ShimMethod("get_Decimales", 20)]
                set
                {
                    ShimRuntime.SetShimPublicInstance(value, typeof(NumeroLiteral), null, "get_Decimales", typeof(int), new System.Type[0]);
                }
            }
            
            /// <summary>Emula al método de instancia 'set_Decimales' para todas las instancias actuales y futuras de NumeroLiteral</summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<NumeroLiteral, int> DecimalesSetInt32
            {
                [ShimMethod("set_Decimales", 20)]
                set
                {
                    ShimRuntime.SetShimPublicInstance(value, typeof(NumeroLiteral), null, "set_Decimales", typeof(void), new System.Type[] {
                            typeof(int)});
                }
            }
            
            /// <summary>Emula al método de instancia 'get_LetraCapital' para todas las instancias actuales y futuras de NumeroLiteral</summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<NumeroLiteral, bool> LetraCapitalGet
            {
                [ShimMethod("get_LetraCapital", 20)]
                set
                {
                    ShimRuntime.SetShimPublicInstance(value, typeof(NumeroLiteral), null, "get_LetraCapital", typeof(bool), new System.Type[0]);
                }
            }
            
            /// <summary>Emula al método de instancia 'set_LetraCapital' para todas las instancias actuales y futuras de NumeroLiteral</summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<NumeroLiteral, bool> LetraCapitalSetBoolean
            {
                [ShimMethod("set_LetraCapital", 20)]
                set
                {
                    ShimRuntime.SetShimPublicInstance(value, typeof(NumeroLiteral), null, "set_LetraCapital", typeof(void), new System.Type[] {
                            typeof(bool)});
                }
            }
            
            /// <summary>Emula al método de instancia 'get_MascaraSalidaDecimal' para todas las instancias actuales y futuras de NumeroLiteral</summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<NumeroLiteral, string> MascaraSalidaDecimalGet
            {
                [ShimMethod("get_MascaraSalidaDecimal", 20)]
                set
                {
                    ShimRuntime.SetShimPublicInstance(value, typeof(NumeroLiteral), null, "get_MascaraSalidaDecimal", typeof(string), new System.Type[0]);
                }
            }
            
            /// <summary>Emula al método de instancia 'set_MascaraSalidaDecimal' para todas las instancias actuales y futuras de NumeroLiteral</summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<NumeroLiteral, string> MascaraSalidaDecimalSetString
            {
                [ShimMethod("set_MascaraSalidaDecimal", 20)]
                set
                {
                    ShimRuntime.SetShimPublicInstance(value, typeof(NumeroLiteral), null, "set_MascaraSalidaDecimal", typeof(void), new System.Type[] {
                            typeof(string)});
                }
            }
            
            /// <summary>Emula al método de instancia 'get_SeparadorDecimalSalida' para todas las instancias actuales y futuras de NumeroLiteral</summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<NumeroLiteral, string> SeparadorDecimalSalidaGet
            {
                [ShimMethod("get_SeparadorDecimalSalida", 20)]
                set
                {
                    ShimRuntime.SetShimPublicInstance(value, typeof(NumeroLiteral), null, "get_SeparadorDecimalSalida", typeof(string), new System.Type[0]);
                }
            }
            
            /// <summary>Emula al método de instancia 'set_SeparadorDecimalSalida' para todas las instancias actuales y futuras de NumeroLiteral</summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<NumeroLiteral, string> SeparadorDecimalSalidaSetString
            {
                [ShimMethod("set_SeparadorDecimalSalida", 20)]
                set
                {
                    ShimRuntime.SetShimPublicInstance(value, typeof(NumeroLiteral), null, "set_SeparadorDecimalSalida", typeof(void), new System.Type[] {
                            typeof(string)});
                }
            }
            
            /// <summary>Emula al método de instancia 'ToCustomCardinal' para todas las instancias actuales y futuras de NumeroLiteral</summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<NumeroLiteral, decimal, string> ToCustomCardinalDecimal
            {
                [ShimMethod("ToCustomCardinal", 20)]
                set
                {
                    // The four ToCustomCardinal shims share one method name and differ only in
                    // this parameter type array, here decimal. The overload is picked when the
                    // calling code is compiled, so a call with an int argument reaches the int
                    // shim, not this one.
                    ShimRuntime.SetShimPublicInstance(value, typeof(NumeroLiteral), null, "ToCustomCardinal", typeof(string), new System.Type[] {
                            typeof(decimal)});
                }
            }
            
            /// <summary>Emula al método de instancia 'ToCustomCardinal' para todas las instancias actuales y futuras de NumeroLiteral</summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<NumeroLiteral, double, string> ToCustomCardinalDouble
            {
                [ShimMethod("ToCustomCardinal", 20)]
                set
                {
                    ShimRuntime.SetShimPublicInstance(value, typeof(NumeroLiteral), null, "ToCustomCardinal", typeof(string), new System.Type[] {
                            typeof(double)});
                }
            }
            
            /// <summary>Emula al método de instancia 'ToCustomCardinal' para todas las instancias actuales y futuras de NumeroLiteral</summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<NumeroLiteral, int, string> ToCustomCardinalInt32
            {
                [ShimMethod("ToCustomCardinal", 20)]
                set
                {
                    ShimRuntime.SetShimPublicInstance(value, typeof(NumeroLiteral), null, "ToCustomCardinal", typeof(string), new System.Type[] {
                            typeof(int)});
                }
            }
            
            /// <summary>Emula al método de instancia 'ToCustomCardinal' para todas las instancias actuales y futuras de NumeroLiteral</summary>
            public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<NumeroLiteral, string, string> ToCustomCardinalString
            {
                [ShimMethod("ToCustomCardinal", 20)]
                set
                {
                    ShimRuntime.SetShimPublicInstance(value, typeof(NumeroLiteral), null, "ToCustomCardinal", typeof(string), new System.Type[] {
                            typeof(string)});
                }
            }
        }
        
        /// <summary>Emula al método de instancia 'get_ApocoparUnoParteDecimal' para la instancia actual de NumeroLiteral</summary>
        public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<bool> ApocoparUnoParteDecimalGet
        {
            [ShimMethod("get_ApocoparUnoParteDecimal", 20)]
            set
            {
                // Uncurrify turns this receiver-less delegate into one that also takes the
                // NumeroLiteral object, which is the shape the runtime needs for an instance
                // method. Passing base.Instance limits the detour to the object this shim wraps,
                // so other NumeroLiteral objects keep their own behaviour.
                ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(NumeroLiteral), base.Instance, "get_ApocoparUnoParteDecimal", typeof(bool), new System.Type[0]);
            }
        }
        
        /// <summary>Emula al método de instancia 'set_ApocoparUnoParteDecimal' para la instancia actual de NumeroLiteral</summary>
        public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<bool> ApocoparUnoParteDecimalSetBoolean
        {
            [ShimMethod("set_ApocoparUnoParteDecimal", 20)]
            set
            {
                ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(NumeroLiteral), base.Instance, "set_ApocoparUnoParteDecimal", typeof(void), new System.Type[] {
                        typeof(bool)});
            }
        }
        
        /// <summary>Emula al método de instancia 'get_ApocoparUnoParteEntera' para la instancia actual de NumeroLiteral</summary>
        public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<bool> ApocoparUnoParteEnteraGet
        {
            [ShimMethod("get_ApocoparUnoParteEntera", 20)]
            set
            {
                ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(NumeroLiteral), base.Instance, "get_ApocoparUnoParteEntera", typeof(bool), new System.Type[0]);
            }
        }
        
        /// <summary>Emula al método de instancia 'set_ApocoparUnoParteEntera' para la instancia actual de NumeroLiteral</summary>
        public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<bool> ApocoparUnoParteEnteraSetBoolean
        {
            [ShimMethod("set_ApocoparUnoParteEntera", 20)]
            set
            {
                ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(NumeroLiteral), base.Instance, "set_ApocoparUnoParteEntera", typeof(void), new System.Type[] {
                        typeof(bool)});
            }
        }
        
        /// <summary>Emula al método de instancia 'get_ConvertirDecimales' para la instancia actual de NumeroLiteral</summary>
        public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<bool> ConvertirDecimalesGet
        {
            [ShimMethod("get_ConvertirDecimales", 20)]
            set
            {
                ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(NumeroLiteral), base.Instance, "get_ConvertirDecimales", typeof(bool), new System.Type[0]);
            }
        }
        
        /// <summary>Emula al método de instancia 'set_ConvertirDecimales' para la instancia actual de NumeroLiteral</summary>
        public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<bool> ConvertirDecimalesSetBoolean
        {
            [ShimMethod("set_ConvertirDecimales", 20)]
            set
            {
                ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(NumeroLiteral), base.Instance, "set_ConvertirDecimales", typeof(void), new System.Type[] {
                        typeof(bool)});
            }
        }
        
        /// <summary>Emula al método de instancia 'get_CultureInfo' para la instancia actual de NumeroLiteral</summary>
        public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<System.Globalization.CultureInfo> CultureInfoGet
        {
            [ShimMethod("get_CultureInfo", 20)]
            set
            {
                ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(NumeroLiteral), base.Instance, "get_CultureInfo", typeof(System.Globalization.CultureInfo), new System.Type[0]);
            }
        }
        
        /// <summary>Emula al método de instancia 'set_CultureInfo' para la instancia actual de NumeroLiteral</summary>
        public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<System.Globalization.CultureInfo> CultureInfoSetCultureInfo
        {
            [ShimMethod("set_CultureInfo", 20)]
            set
            {
                ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(NumeroLiteral), base.Instance, "set_CultureInfo", typeof(void), new System.Type[] {
                        typeof(System.Globalization.CultureInfo)});
            }
        }
        
        /// <summary>Emula al método de instancia 'get_Decimales' para la instancia actual de NumeroLiteral</summary>
        public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<int> DecimalesGet
        {
            [ShimMethod("get_Decimales", 20)]
            set
            {
                ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(NumeroLiteral), base.Instance, "get_Decimales", typeof(int), new System.Type[0]);
            }
        }
        
        /// <summary>Emula al método de instancia 'set_Decimales' para la instancia actual de NumeroLiteral</summary>
        public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<int> DecimalesSetInt32
        {
            [ShimMethod("set_Decimales", 20)]
            set
            {
                ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(NumeroLiteral), base.Instance, "set_Decimales", typeof(void), new System.Type[] {
                        typeof(int)});
            }
        }
        
        /// <summary>Emula al método de instancia 'get_LetraCapital' para la instancia actual de NumeroLiteral</summary>
        public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<bool> LetraCapitalGet
        {
            [ShimMethod("get_LetraCapital", 20)]
            set
            {
                ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(NumeroLiteral), base.Instance, "get_LetraCapital", typeof(bool), new System.Type[0]);
            }
        }
        
        /// <summary>Emula al método de instancia 'set_LetraCapital' para la instancia actual de NumeroLiteral</summary>
        public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<bool> LetraCapitalSetBoolean
        {
            [ShimMethod("set_LetraCapital", 20)]
            set
            {
                ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(NumeroLiteral), base.Instance, "set_LetraCapital", typeof(void), new System.Type[] {
                        typeof(bool)});
            }
        }
        
        /// <summary>Emula al método de instancia 'get_MascaraSalidaDecimal' para la instancia actual de NumeroLiteral</summary>
        public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> MascaraSalidaDecimalGet
        {
            [ShimMethod("get_MascaraSalidaDecimal", 20)]
            set
            {
                ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(NumeroLiteral), base.Instance, "get_MascaraSalidaDecimal", typeof(string), new System.Type[0]);
            }
        }
        
        /// <summary>Emula al método de instancia 'set_MascaraSalidaDecimal' para la instancia actual de NumeroLiteral</summary>
        public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<string> MascaraSalidaDecimalSetString
        {
            [ShimMethod("set_MascaraSalidaDecimal", 20)]
            set
            {
                ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(NumeroLiteral), base.Instance, "set_MascaraSalidaDecimal", typeof(void), new System.Type[] {
                        typeof(string)});
            }
        }
        
        /// <summary>Emula al método de instancia 'get_SeparadorDecimalSalida' para la instancia actual de NumeroLiteral</summary>
        public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string> SeparadorDecimalSalidaGet
        {
            [ShimMethod("get_SeparadorDecimalSalida", 20)]
            set
            {
                ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(NumeroLiteral), base.Instance, "get_SeparadorDecimalSalida", typeof(string), new System.Type[0]);
            }
        }
        
        /// <summary>Emula al método de instancia 'set_SeparadorDecimalSalida' para la instancia actual de NumeroLiteral</summary>
        public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<string> SeparadorDecimalSalidaSetString
        {
            [ShimMethod("set_SeparadorDecimalSalida", 20)]
            set
            {
                ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(NumeroLiteral), base.Instance, "set_SeparadorDecimalSalida", typeof(void), new System.Type[] {
                        typeof(string)});
            }
        }
        
        /// <summary>Emula al método de instancia 'ToCustomCardinal' para la instancia actual de NumeroLiteral</summary>
        public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<decimal, string> ToCustomCardinalDecimal
        {
            [ShimMethod("ToCustomCardinal", 20)]
            set
            {
                // This is the per-object version of the decimal ToCustomCardinal shim in
                // AllInstances. Only calls on the wrapped object are redirected; the other
                // overloads on that same object still run real code unless shimmed too.
                ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(NumeroLiteral), base.Instance, "ToCustomCardinal", typeof(string), new System.Type[] {
                        typeof(decimal)});
            }
        }
        
        /// <summary>Emula al método de instancia 'ToCustomCardinal' para la instancia actual de NumeroLiteral</summary>
        public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<double, string> ToCustomCardinalDouble
        {
            [ShimMethod("ToCustomCardinal", 20)]
            set
            {
                ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(NumeroLiteral), base.Instance, "ToCustomCardinal", typeof(string), new System.Type[] {
                        typeof(double)});
            }
        }
        
        /// <summary>Emula al método de instancia 'ToCustomCardinal' para la instancia actual de NumeroLiteral</summary>
        public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<int, string> ToCustomCardinalInt32
        {
            [ShimMethod("ToCustomCardinal", 20)]
            set
            {
                ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(NumeroLiteral), base.Instance, "ToCustomCardinal", typeof(string), new System.Type[] {
                        typeof(int)});
            }
        }
        
        /// <summary>Emula al método de instancia 'ToCustomCardinal' para la instancia actual de NumeroLiteral</summary>
        public Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string, string> ToCustomCardinalString
        {
            [ShimMethod("ToCustomCardinal", 20)]
            set
            {
                ShimRuntime.SetShimPublicInstance(value.Uncurrify(), typeof(NumeroLiteral), base.Instance, "ToCustomCardinal", typeof(string), new System.Type[] {
                        typeof(string)});
            }
        }
        
        /// <summary>Emula el constructor de NumeroLiteral para todas las instancias</summary>
        public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<NumeroLiteral> Constructor
        {
            // The constructor is named by its metadata name .ctor, and the empty type array means
            // only the parameterless constructor matches.
            [ShimMethod(".ctor", 20)]
            set
            {
                // The delegate gets the object being constructed and runs in place of the
                // parameterless constructor, so none of that constructor's own code runs for the
                // object. Whatever the rest of NumeroLiteral expects to be set up must be set by
                // the replacement.
                ShimRuntime.SetShimPublicInstance(value, typeof(NumeroLiteral), null, ".ctor", typeof(void), new System.Type[0]);
            }
        }
        
        /// <summary>Emula al método estático 'ToCardinal' para todas las instancias</summary>
        public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<decimal, string> ToCardinalDecimal
        {
            // 24 is BindingFlags Static (8) plus Public (16). A static shim takes no object
            // argument, so the replacement handles every call of this overload, whichever object
            // makes it.
            [ShimMethod("ToCardinal", 24)]
            set
            {
                ShimRuntime.SetShimPublicStatic(value, typeof(NumeroLiteral), "ToCardinal", typeof(string), new System.Type[] {
                        typeof(decimal)});
            }
        }
        
        /// <summary>Emula al método estático 'ToCardinal' para todas las instancias</summary>
        public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<double, string> ToCardinalDouble
        {
            [ShimMethod("ToCardinal", 24)]
            set
            {
                // A float argument binds to this overload when the calling code is compiled,
                // because float converts implicitly to double but not to decimal.
                ShimRuntime.SetShimPublicStatic(value, typeof(NumeroLiteral), "ToCardinal", typeof(string), new System.Type[] {
                        typeof(double)});
            }
        }
        
        /// <summary>Emula al método estático 'ToCardinal' para todas las instancias</summary>
        public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<int, string> ToCardinalInt32
        {
            [ShimMethod("ToCardinal", 24)]
            set
            {
                // Arguments of type byte, short or char also bind to this overload when the
                // calling code is compiled, because int is their best implicit conversion here.
                ShimRuntime.SetShimPublicStatic(value, typeof(NumeroLiteral), "ToCardinal", typeof(string), new System.Type[] {
                        typeof(int)});
            }
        }
        
        /// <summary>Emula al método estático 'ToCardinal' para todas las instancias</summary>
        public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string, string> ToCardinalString
        {
            [ShimMethod("ToCardinal", 24)]
            set
            {
                ShimRuntime.SetShimPublicStatic(value, typeof(NumeroLiteral), "ToCardinal", typeof(string), new System.Type[] {
                        typeof(string)});
            }
        }
        
        /// <summary>Emula al método estático 'ToCardinal' para todas las instancias</summary>
        public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<string, System.Globalization.CultureInfo, string> ToCardinalStringCultureInfo
        {
            [ShimMethod("ToCardinal", 24)]
            set
            {
                // This is a different overload from the single-string ToCardinal. Shimming one
                // leaves the other running real code, so a test that stubs ToCardinal(string)
                // still gets real output from calls that also pass a culture.
                ShimRuntime.SetShimPublicStatic(value, typeof(NumeroLiteral), "ToCardinal", typeof(string), new System.Type[] {
                        typeof(string),
                        typeof(System.Globalization.CultureInfo)});
            }
        }
        
        /// <summary>Emula al método estático 'Convertir' para todas las instancias</summary>
        public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Func<decimal, int, string, string, bool, bool, bool, bool, bool, string> ConvertirDecimalInt32StringStringBooleanBooleanBooleanBooleanBoolean
        {
            // The 40 is the BindingFlags mask Static (8) plus NonPublic (32). It matches
            // SetShimNonPublicStatic below because Convertir is not public. If the mask disagrees
            // with how the method is declared, the attribute describes a different member.
            [ShimMethod("Convertir", 40)]
            set
            {
                // The nine types must follow the order of Convertir's parameters exactly: decimal,
                // int, two strings, then five bools. The delegate's type arguments use the same
                // order, with the string result last. A replacement gets the arguments by
                // position, so it can tell the five bools apart only by where they sit.
                ShimRuntime.SetShimNonPublicStatic(value, typeof(NumeroLiteral), "Convertir", typeof(string), new System.Type[] {
                        typeof(decimal),
                        typeof(int),
                        typeof(string),
                        typeof(string),
                        typeof(bool),
                        typeof(bool),
                        typeof(bool),
                        typeof(bool),
                        typeof(bool)});
            }
        }
        
        /// <summary>Emula al método estático '.cctor' para todas las instancias</summary>
        public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action StaticConstructor
        {
            [ShimMethod(".cctor", 40)]
            set
            {
                // The type initializer runs at most once per application domain. Replacing it only
                // matters if it has not yet run; static state already set up by the real
                // initializer stays as it is.
                ShimRuntime.SetShimNonPublicStatic(value, typeof(NumeroLiteral), ".cctor", typeof(void), new System.Type[0]);
            }
        }
        
        /// <summary>Emula al constructor de NumeroLiteral para todas las instancias</summary>
        public static Microsoft.QualityTools.Testing.Fakes.FakesDelegates.Action<NumeroLiteral, bool, string, string, bool> ConstructorBooleanStringStringBoolean
        {
            [ShimMethod(".ctor", 20)]
            set
            {
                // This is separate from the parameterless constructor shim. Each constructor
                // overload has to be shimmed on its own, and objects built through the other
                // constructor run real code. The four types follow the constructor's parameter
                // order: bool, two strings, bool.
                ShimRuntime.SetShimPublicInstance(value, typeof(NumeroLiteral), null, ".ctor", typeof(void), new System.Type[] {
                        typeof(bool),
                        typeof(string),
                        typeof(string),
                        typeof(bool)});
            }
        }

        /// <summary>Añade un comportamiento de corrección de compatibilidad (shim) a todas las instancias en NumeroLiteral</summary>
        public static void BehaveAsCurrent()
        {
            // CurrentProxy looks up ShimBehaviors.Current at each call. Members without a delegate
            // therefore follow whatever global behaviour is in force when they run, not the one in
            // force when this method was called.
            Behavior = ShimBehaviors.CurrentProxy;
        }

        /// <summary>Añade un comportamiento de corrección de compatibilidad (shim) a todas las instancias en NumeroLiteral</summary>
        public static void BehaveAsNotImplemented()
        {
            // After this, any NumeroLiteral member without its own delegate throws instead of
            // running real code. A call the test did not plan for then shows up as a failure.
            Behavior = ShimBehaviors.NotImplemented;
        }

        /// <summary>Añade un comportamiento de corrección de compatibilidad (shim) a todas las instancias en NumeroLiteral</summary>
        public static IShimBehavior Behavior
        {
            set
            {
                // This applies to the type as a whole, so it also affects objects not wrapped by a
                // ShimNumeroLiteral. A member with its own delegate still uses that delegate; the
                // behaviour only decides what happens to members without one.
                ShimBehaviors.AttachToType(typeof(NumeroLiteral), value);
            }
        }
    }
}
