namespace Soltenix.Comun.Comun.Fakes
{
    using Microsoft.QualityTools.Testing.Fakes.Stubs;
    
    
    /// <summary>Stub of Correo</summary>
    [Microsoft.QualityTools.Testing.Fakes.Stubs.StubClassAttribute(typeof(Soltenix.Comun.Comun.Correo))]
    [global::System.Diagnostics.DebuggerDisplayAttribute("Stub of Correo")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class StubCorreo : Soltenix.Comun.Comun.Correo, IStub<Soltenix.Comun.Comun.Correo>, IStub, IStubObservable, IPartialStub
    {
        
        /// <summary>
        /// This is false by default until a test sets CallBase.
        /// </summary>
        private bool ___callBase;
        
        private IStubBehavior ___instanceBehavior = null;
        
        private IStubObserver ___instanceObserver = null;
        
        /// <summary>
        /// The real Correo constructor runs with both strings before the stub is set up, so
        /// whatever it does also happens for stubs.
        /// </summary>
        public StubCorreo(string pMailSistema, string pServerMail) : 
                base(pMailSistema, pServerMail)
        {
            this.InitializeStub();
        }
        
        /// <summary>
        /// Gets or sets a value that indicates if the base method should be called instead of the fallback behavior
        /// </summary>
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
        
        /// <summary>Specifies the behavior that the stub uses by default.</summary>
        public IStubBehavior InstanceBehavior
        {
            get
            {
                // A null field means no per-instance behavior was set, so the globally current
                // stub behavior is returned instead.
                return global::Microsoft.QualityTools.Testing.Fakes.Stubs.StubBehaviors.GetValueOrCurrent(this.___instanceBehavior);
            }
            set
            {
                this.___instanceBehavior = value;
            }
        }
        
        /// <summary>Specifies the observer that observes all stub calls.</summary>
        public IStubObserver InstanceObserver
        {
            get
            {
                // As with the behavior, an unset observer falls back to the globally current one.
                return global::Microsoft.QualityTools.Testing.Fakes.Stubs.StubObservers.GetValueOrCurrent(this.___instanceObserver);
            }
            set
            {
                this.___instanceObserver = value;
            }
        }
    }
}
