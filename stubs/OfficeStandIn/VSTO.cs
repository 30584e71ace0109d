// Stand-in for the Visual Studio Tools for Office runtime (Microsoft.Office.Tools,
// Microsoft.VisualStudio.Tools.*), which loads an add-in into an Office program. The host program
// creates the add-in and runs its start sequence through IEntryPoint.
using System;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StartupObjectAttribute : Attribute
    {
        public StartupObjectAttribute(int index) { }
    }

    /// <summary>The start sequence a host runs on an add-in.</summary>
    public interface IEntryPoint
    {
        void Initialize(IServiceProvider hostContext);
        void InitializeDataBindings();
        void FinishInitialization();
    }
}

namespace Microsoft.VisualStudio.Tools.Office
{
    public interface IOfficeEntryPoint { }
}

namespace Microsoft.Office.Tools
{
    /// <summary>Cached data of a document; an add-in has none.</summary>
    public interface ICachedDataHost
    {
        bool IsCacheInitialized { get; }
        void FillCachedData(object host);
        void StartCaching(object host, string member);
        void StopCaching(object host, string member);
        bool IsCached(object host, string member);
        bool NeedsFill(object host, string member);
    }

    public class AddIn : Microsoft.VisualStudio.Tools.Applications.Runtime.IEntryPoint
    {
        IServiceProvider hostContext;

        public AddIn(string primaryCookie, string identifier) { }

        public event EventHandler Startup;
        public event EventHandler Shutdown;

        protected ICachedDataHost DataHost { get { return null; } }

        protected virtual void Initialize() { }
        protected virtual void FinishInitialization() { }
        protected virtual void InitializeDataBindings() { }

        protected virtual void OnStartup() { if (Startup != null) Startup(this, EventArgs.Empty); }

        protected void OnShutdown() { if (Shutdown != null) Shutdown(this, EventArgs.Empty); }

        protected T GetHostItem<T>(Type type, string name) { return (T)hostContext.GetService(type); }

        public void BeginInit() { }
        public void EndInit() { }

        void Microsoft.VisualStudio.Tools.Applications.Runtime.IEntryPoint.Initialize(IServiceProvider hostContext)
        {
            this.hostContext = hostContext;
            Initialize();
        }

        void Microsoft.VisualStudio.Tools.Applications.Runtime.IEntryPoint.InitializeDataBindings() { InitializeDataBindings(); }

        void Microsoft.VisualStudio.Tools.Applications.Runtime.IEntryPoint.FinishInitialization() { FinishInitialization(); }
    }
}
