using System;
using Microsoft.QualityTools.Testing.Fakes;


namespace Soltenix.Comun.Utils.Fakes
{
    /// <summary>Correcciones de compatibilidad (shim) de ConexionBDCOI</summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimClassAttribute(typeof(global::Soltenix.Comun.Utils.ConexionBDCOI))]
    [global::System.Diagnostics.DebuggerDisplay("Correcciones de compatibilidad (shim) de ConexionBDCOI")]
    public sealed class ShimConexionBDCOI : global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimBase {
        /// <summary>
        /// The constructor is private because ConexionBDCOI is shimmed only through static members,
        /// so no instance of this class is ever needed. The base records the target type.
        /// </summary>
        private ShimConexionBDCOI() : 
                base(typeof(global::Soltenix.Comun.Utils.ConexionBDCOI)) {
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
                // The behavior covers both connection-string methods whenever they have no shim
                // set.
                global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimBehaviors.AttachToType(typeof(global::Soltenix.Comun.Utils.ConexionBDCOI), value);
            }
        }
        
        /// <summary>Establece el destino de las llamadas a shim del método <see cref="M:Soltenix.Comun.Utils.ConexionBDCOI.CadenaConexion" />.</summary>
        public static FakesDelegates.Func<System.String> CadenaConexion {
            [global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("CadenaConexion", 24)]
            set {
                // CadenaConexion is a static method, so there is no target instance and no
                // Uncurrify. The empty Type array selects the parameterless method. Every caller
                // receives the delegate's return value until the current ShimsContext is disposed.
                global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicStatic(value, typeof(global::Soltenix.Comun.Utils.ConexionBDCOI), "CadenaConexion", typeof(global::System.String), new global::System.Type[0]);
            }
        }
        
        /// <summary>Establece el destino de las llamadas a shim del método <see cref="M:Soltenix.Comun.Utils.ConexionBDCOI.CadenaConexionCentral" />.</summary>
        public static FakesDelegates.Func<System.String> CadenaConexionCentral {
            [global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimMethodAttribute("CadenaConexionCentral", 24)]
            set {
                // This is set independently of CadenaConexion. Shimming one leaves the other
                // calling the real code.
                global::Microsoft.QualityTools.Testing.Fakes.Shims.ShimRuntime.SetShimPublicStatic(value, typeof(global::Soltenix.Comun.Utils.ConexionBDCOI), "CadenaConexionCentral", typeof(global::System.String), new global::System.Type[0]);
            }
        }
    }
}
