namespace Soltenix.Comun.Entidad.Fakes
{
    using Microsoft.QualityTools.Testing.Fakes.Stubs;
    
    
    /// <summary>
    ///Stub of Resultado
    ///</summary>
    [System.Diagnostics.DebuggerDisplay("Stub of Resultado")]
    [System.Diagnostics.DebuggerNonUserCode()]
    [Microsoft.QualityTools.Testing.Fakes.Stubs.StubClassAttribute(typeof(global::Soltenix.Comun.Entidad.Resultado))]
    public class StubResultado : global::Soltenix.Comun.Entidad.Resultado, Microsoft.QualityTools.Testing.Fakes.Stubs.IStub<global::Soltenix.Comun.Entidad.Resultado>, Microsoft.QualityTools.Testing.Fakes.Stubs.IStub, Microsoft.QualityTools.Testing.Fakes.Stubs.IStubObservable, Microsoft.QualityTools.Testing.Fakes.Stubs.IPartialStub
    {
        
        private bool ___callBase;
        
        private Microsoft.QualityTools.Testing.Fakes.Stubs.IStubBehavior ___instanceBehavior;
        
        private Microsoft.QualityTools.Testing.Fakes.Stubs.IStubObserver ___instanceObserver;
        
        /// <summary>
        ///Gets or sets a value that indicates if the base method should be called instead of the fallback behavior
        ///</summary>
        public bool CallBase
        {
            // When false, the default, calls without a stub delegate go to InstanceBehavior; when
            // true, the base Resultado code runs instead.
            get
            {
                return this.___callBase;
            }
            set
            {
                this.___callBase = value;
            }
        }
        
        /// <summary>
        ///Sets the stub instance of Resultado
        ///</summary>
        public StubResultado()
        {
            this.InitializeStub();
        }
        
        private void InitializeStub()
        {
        }
        
        /// <summary>
        ///Gets the behavior with which to call methods if there is not a specific behavior established for this stub.
        ///</summary>
        public Microsoft.QualityTools.Testing.Fakes.Stubs.IStubBehavior InstanceBehavior
        {
            get
            {
                // A null field means no behavior was set for this stub, so the current global stub
                // behavior is used instead.
                return Microsoft.QualityTools.Testing.Fakes.Stubs.StubBehaviors.GetValueOrCurrent(this.___instanceBehavior);
            }
            set
            {
                // Setting null restores the fallback to the global behavior on the next read.
                this.___instanceBehavior = value;
            }
        }
        
        /// <summary>
        ///Gets or sets the observer with which to observe calls from this stub.
        ///</summary>
        public Microsoft.QualityTools.Testing.Fakes.Stubs.IStubObserver InstanceObserver
        {
            get
            {
                // This uses the same fallback: with no observer set here, the current global
                // observer records calls.
                return Microsoft.QualityTools.Testing.Fakes.Stubs.StubObservers.GetValueOrCurrent(this.___instanceObserver);
            }
            set
            {
                // Null likewise reverts to the global observer.
                this.___instanceObserver = value;
            }
        }
    }
}
