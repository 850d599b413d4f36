/*
 * Subclass of Class1 for tests that keeps three pieces of state for each object: a CallBase flag,
 * an optional behavior and an optional observer. While their fields are null, the behavior and
 * observer getters fall back to the library's current defaults, so a stub made with the
 * parameterless constructor is usable without setup.
 */
namespace Soltenix.Comun.Fakes
{
    using System.Runtime.CompilerServices;
    using System.Diagnostics;
    using Microsoft.QualityTools.Testing.Fakes;
    using Microsoft.QualityTools.Testing.Fakes.Stubs;
    
      
    /// <summary>
    /// Stub of Class1
    /// </summary>
    [Microsoft.QualityTools.Testing.Fakes.Stubs.StubClassAttribute(typeof(global::Soltenix.Comun.Class1))]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Diagnostics.DebuggerDisplayAttribute("Stub of Class1")]
    public class StubClass1 : global::Soltenix.Comun.Class1, Microsoft.QualityTools.Testing.Fakes.Stubs.IStub<global::Soltenix.Comun.Class1>, Microsoft.QualityTools.Testing.Fakes.Stubs.IStub, Microsoft.QualityTools.Testing.Fakes.Stubs.IStubObservable, Microsoft.QualityTools.Testing.Fakes.Stubs.IPartialStub
    {
        
        /// <summary>
        /// Backing field for CallBase. It starts false and only the CallBase accessors touch it.
        /// </summary>
        private bool ___callBase;
        
        /// <summary>
        /// Stays null until InstanceBehavior is assigned; null means the getter falls back to the
        /// current default.
        /// </summary>
        private Microsoft.QualityTools.Testing.Fakes.Stubs.IStubBehavior ___instanceBehavior;
        
        private Microsoft.QualityTools.Testing.Fakes.Stubs.IStubObserver ___instanceObserver;
        
        public StubClass1()
        {
            // Runs after the base parameterless constructor of Class1 has completed.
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
                // Returns the field when it is set, otherwise StubBehaviors' current behavior. The
                // fallback is read on every get, and assigning null restores it.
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
                // Applies the same fallback rule as InstanceBehavior, but draws the default from
                // StubObservers.
                return Microsoft.QualityTools.Testing.Fakes.Stubs.StubObservers.GetValueOrCurrent(this.___instanceObserver);
            }
            set
            {
                this.___instanceObserver = value;
            }
        }
    }
}
