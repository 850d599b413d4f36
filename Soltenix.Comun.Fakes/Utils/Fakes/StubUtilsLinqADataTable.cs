/*
 * Generic test subclass of UtilsLinqADataTable<T>. Each closed form, such as
 * StubUtilsLinqADataTable<Cliente>, derives from the matching UtilsLinqADataTable<Cliente>. It
 * carries a CallBase flag and an optional behavior and observer for each object, and both getters
 * fall back to library defaults while unset.
 */
namespace Soltenix.Comun.Utils.Fakes
{
    using System.Runtime.CompilerServices;
    using System.Diagnostics;
    using Microsoft.QualityTools.Testing.Fakes;
    using Microsoft.QualityTools.Testing.Fakes.Stubs;
    
      
    /// <summary>
    /// Stub of UtilsLinqADataTable
    /// </summary>
    [Microsoft.QualityTools.Testing.Fakes.Stubs.StubClassAttribute(typeof(global::Soltenix.Comun.Utils.UtilsLinqADataTable<>))]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Diagnostics.DebuggerDisplayAttribute("Stub of UtilsLinqADataTable`1")]
    public class StubUtilsLinqADataTable<T> : global::Soltenix.Comun.Utils.UtilsLinqADataTable<T>, Microsoft.QualityTools.Testing.Fakes.Stubs.IStub<global::Soltenix.Comun.Utils.UtilsLinqADataTable<T>>, Microsoft.QualityTools.Testing.Fakes.Stubs.IStub, Microsoft.QualityTools.Testing.Fakes.Stubs.IStubObservable, Microsoft.QualityTools.Testing.Fakes.Stubs.IPartialStub
    {
        
        /// <summary>
        /// Each stub object has its own flag, starting false, regardless of T.
        /// </summary>
        private bool ___callBase;
        
        /// <summary>
        /// Null until assigned, so the getter reports the current default behavior.
        /// </summary>
        private Microsoft.QualityTools.Testing.Fakes.Stubs.IStubBehavior ___instanceBehavior;
        
        private Microsoft.QualityTools.Testing.Fakes.Stubs.IStubObserver ___instanceObserver;
        
        public StubUtilsLinqADataTable()
        {
            // Runs after the base parameterless constructor of UtilsLinqADataTable<T> has
            // finished.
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
                // Returns the field when it is set, otherwise StubBehaviors' current behavior;
                // assigning null restores the fallback.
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
                // Applies the same fallback for observers, taken from StubObservers when the field
                // is null.
                return Microsoft.QualityTools.Testing.Fakes.Stubs.StubObservers.GetValueOrCurrent(this.___instanceObserver);
            }
            set
            {
                this.___instanceObserver = value;
            }
        }
    }
}
