#pragma warning disable 1591

namespace Soltenix.Comun.Utils.Fakes
{
    using Soltenix.Comun;
    using Microsoft.QualityTools.Testing.Fakes;
    using Microsoft.QualityTools.Testing.Fakes.Stubs;
    using System.Windows.Forms;
    using System.Drawing.Printing;
    using System.Drawing.Imaging;
    using System.Diagnostics;
    
    
    /// <summary>
    /// Stub type of Soltenix.Comun.Utils.ClienteWebApi
    /// </summary>
    [StubClass(typeof(global::Soltenix.Comun.Utils.ClienteWebApi))]
    [DebuggerDisplay("Stub of ClienteWebApi")]
    [DebuggerNonUserCode]
    public class StubClienteWebApi : global::Soltenix.Comun.Utils.ClienteWebApi, IStub<global::Soltenix.Comun.Utils.ClienteWebApi>, IStub, IStubObservable, IPartialStub
    {
        #region Methods
        
        /// <summary>
        /// Initializes a new instance of type ClienteWebApi
        /// </summary>
        public StubClienteWebApi(int pTimeOut) : 
                base(pTimeOut)
        {
            // Runs only after the base ClienteWebApi(pTimeOut) constructor has finished. Anything
            // that constructor does happens before the stub is initialized.
            this.InitializeStub();
        }
        
        /// <summary>
        /// Performs the stub initialization logic
        /// </summary>
        private void InitializeStub()
        {
        }
        #endregion
        #region Fields
        
        /// <summary>
        /// False by default, so the fallback behavior is used rather than the base method until a
        /// test sets CallBase.
        /// </summary>
        private bool ___callBase;
        
        private IStubBehavior ___instanceBehavior;
        
        private IStubObserver ___instanceObserver;
        #endregion
        #region Properties
        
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
        
        /// <summary>
        /// Gets or sets the instance behavior.
        /// </summary>
        public IStubBehavior InstanceBehavior
        {
            get
            {
                // A null field means no per-instance choice. GetValueOrCurrent then returns the
                // current global stub behavior, read on every get.
                return StubBehaviors.GetValueOrCurrent(this.___instanceBehavior);
            }
            set
            {
                // Assigning null restores the fallback to the current global behavior.
                this.___instanceBehavior = value;
            }
        }
        
        /// <summary>
        /// Specifies an observer that is called after a method is called
        /// </summary>
        public IStubObserver InstanceObserver
        {
            get
            {
                // Same fallback as InstanceBehavior: with no observer set on this stub, the
                // currently registered global observer is used.
                return StubObservers.GetValueOrCurrent(this.___instanceObserver);
            }
            set
            {
                this.___instanceObserver = value;
            }
        }
        #endregion
    }
}
#pragma warning restore 1591
