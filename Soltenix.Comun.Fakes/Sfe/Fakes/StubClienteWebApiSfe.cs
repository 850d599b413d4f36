/*
 * Subclass of ClienteWebApiSfe for tests. It holds a CallBase flag and an optional behavior and
 * observer for each object, and their getters fall back to library defaults while unset. Its only
 * constructor takes an int named pTimeOut and forwards it to the base constructor before running
 * InitializeStub.
 */
namespace Soltenix.Comun.Sfe.Fakes
{
    using System.Runtime.CompilerServices;
    using System.Diagnostics;
    using Microsoft.QualityTools.Testing.Fakes;
    using Microsoft.QualityTools.Testing.Fakes.Stubs;
    
      
    /// <summary>
    /// Stub of ClienteWebApiSfe
    /// </summary>
    [Microsoft.QualityTools.Testing.Fakes.Stubs.StubClassAttribute(typeof(global::Soltenix.Comun.Sfe.ClienteWebApiSfe))]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Diagnostics.DebuggerDisplayAttribute("Stub of ClienteWebApiSfe")]
    public class StubClienteWebApiSfe : global::Soltenix.Comun.Sfe.ClienteWebApiSfe, Microsoft.QualityTools.Testing.Fakes.Stubs.IStub<global::Soltenix.Comun.Sfe.ClienteWebApiSfe>, Microsoft.QualityTools.Testing.Fakes.Stubs.IStub, Microsoft.QualityTools.Testing.Fakes.Stubs.IStubObservable, Microsoft.QualityTools.Testing.Fakes.Stubs.IPartialStub
    {
        
        /// <summary>
        /// Backing field for CallBase; it is false until assigned.
        /// </summary>
        private bool ___callBase;
        
        private Microsoft.QualityTools.Testing.Fakes.Stubs.IStubBehavior ___instanceBehavior;
        
        private Microsoft.QualityTools.Testing.Fakes.Stubs.IStubObserver ___instanceObserver;
        
        /// <summary>
        /// The base constructor runs first with pTimeOut, then InitializeStub. There is no
        /// parameterless constructor, so tests must supply this int.
        /// </summary>
        public StubClienteWebApiSfe(int pTimeOut) : 
                base(pTimeOut)
        {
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
                // A null field means StubBehaviors' current behavior is returned; assigning null
                // brings that fallback back.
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
                // Uses the same fallback as InstanceBehavior, applied to observers through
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
