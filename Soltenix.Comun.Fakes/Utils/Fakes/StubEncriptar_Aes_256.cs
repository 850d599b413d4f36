/*
 * Subclass of Encriptar_Aes_256 for tests, built with a parameterless constructor. It carries the
 * state the IStub, IStubObservable and IPartialStub interfaces expose: a CallBase flag, plus a
 * behavior and an observer that each defer to library-wide current values while their fields are
 * null.
 */
namespace Soltenix.Comun.Utils.Fakes
{
    using System.Runtime.CompilerServices;
    using System.Diagnostics;
    using Microsoft.QualityTools.Testing.Fakes;
    using Microsoft.QualityTools.Testing.Fakes.Stubs;
    
      
    /// <summary>
    /// Stub of Encriptar_Aes_256
    /// </summary>
    [Microsoft.QualityTools.Testing.Fakes.Stubs.StubClassAttribute(typeof(global::Soltenix.Comun.Utils.Encriptar_Aes_256))]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Diagnostics.DebuggerDisplayAttribute("Stub of Encriptar_Aes_256")]
    public class StubEncriptar_Aes_256 : global::Soltenix.Comun.Utils.Encriptar_Aes_256, Microsoft.QualityTools.Testing.Fakes.Stubs.IStub<global::Soltenix.Comun.Utils.Encriptar_Aes_256>, Microsoft.QualityTools.Testing.Fakes.Stubs.IStub, Microsoft.QualityTools.Testing.Fakes.Stubs.IStubObservable, Microsoft.QualityTools.Testing.Fakes.Stubs.IPartialStub
    {
        
        /// <summary>
        /// False until CallBase is set, and read only by the CallBase getter.
        /// </summary>
        private bool ___callBase;
        
        /// <summary>
        /// Null until assigned, which makes InstanceBehavior report the current default.
        /// </summary>
        private Microsoft.QualityTools.Testing.Fakes.Stubs.IStubBehavior ___instanceBehavior;
        
        private Microsoft.QualityTools.Testing.Fakes.Stubs.IStubObserver ___instanceObserver;
        
        public StubEncriptar_Aes_256()
        {
            // Runs once the parameterless base constructor of Encriptar_Aes_256 has returned.
            this.InitializeStub();
        }
        
        public bool CallBase
        {
            get
            {
                return this.___callBase;
            }
            set
            {
                this.___callBase = value;
            }
        }
        
        private void InitializeStub()
        {
        }
        
        public Microsoft.QualityTools.Testing.Fakes.Stubs.IStubBehavior InstanceBehavior
        {
            get
            {
                // Returns the field if it is set, otherwise StubBehaviors' current behavior, read
                // fresh on each get.
                return Microsoft.QualityTools.Testing.Fakes.Stubs.StubBehaviors.GetValueOrCurrent(this.___instanceBehavior);
            }
            set
            {
                this.___instanceBehavior = value;
            }
        }
        
        public Microsoft.QualityTools.Testing.Fakes.Stubs.IStubObserver InstanceObserver
        {
            get
            {
                // Applies the same rule to observers through StubObservers; setting null restores
                // the fallback.
                return Microsoft.QualityTools.Testing.Fakes.Stubs.StubObservers.GetValueOrCurrent(this.___instanceObserver);
            }
            set
            {
                this.___instanceObserver = value;
            }
        }
    }
}
