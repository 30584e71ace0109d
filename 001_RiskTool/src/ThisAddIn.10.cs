using System;
using System.Net.NetworkInformation;
using System.Security.Permissions;
using System.Security.Principal;
using System.Security;
using System.Security.Cryptography;
using Microsoft.Win32;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Excel = Microsoft.Office.Interop.Excel;
using Office = Microsoft.Office.Core;
using MSProject = Microsoft.Office.Interop.MSProject;
using NR = Microsoft.Office.Interop.MSProject.ProjResource;
using NA = Microsoft.Office.Interop.MSProject.Task;
using System.Windows.Forms;
using Microsoft.Office.Tools.Excel;
using Microsoft.Office.Interop.MSProject;
using System.Diagnostics;
using System.Security.Cryptography;
using ZedGraph;
using MSXML;
using System.Drawing;

namespace RiskTool
{
    public sealed partial class ThisAddIn : Microsoft.Office.Tools.AddIn
    {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "9.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override void InitializeDataBindings()
        {
            // BeginInit and EndInit bracket the binding step so the host sees initialization as
            // one unit; calling BindToData outside this pair would run it before initialization
            // has been opened.
            this.BeginInitialization();
            this.BindToData();
            this.EndInitialization();
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "9.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeCachedData()
        {
            // With no data host there is nothing to restore from, so the add-in starts with empty
            // members instead of throwing.
            if ((this.DataHost == null))
            {
                return;
            }

            // The cache is filled only when the host reports it has been set up; otherwise members
            // keep their default values.
            if (this.DataHost.IsCacheInitialized)
            {
                // The host writes cached values straight into this instance's members, so any
                // field that is cached must exist under the name used when caching began.
                this.DataHost.FillCachedData(this);
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "9.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private void InitializeData()
        {
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "9.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private void BindToData()
        {
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "9.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        private void StartCaching(string MemberName)
        {
            // MemberName must match a member of this add-in by name; renaming that member without
            // changing the string breaks caching for it.
            this.DataHost.StartCaching(this, MemberName);
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "9.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        private void StopCaching(string MemberName)
        {
            // Uses the same name rule as StartCaching; a name that is not being cached is left for
            // the host to handle.
            this.DataHost.StopCaching(this, MemberName);
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "9.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        private bool IsCached(string MemberName)
        {
            // Reports the host's view of caching for the named member; this add-in keeps no cache
            // state of its own.
            return this.DataHost.IsCached(this, MemberName);
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "9.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private void BeginInitialization()
        {
            // Must be paired with EndInitialization; InitializeDataBindings keeps that order.
            this.BeginInit();
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "9.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private void EndInitialization()
        {
            this.EndInit();
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "9.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void InitializeControls()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "9.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void InitializeComponents()
        {
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "9.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        private bool NeedsFill(string MemberName)
        {
            // Lets the caller skip work when the host already holds a value for the member.
            return this.DataHost.NeedsFill(this, MemberName);
        }

        /// <summary>
        /// Derives from AxHost only to reach its protected static helper for turning a managed
        /// Image into an OLE picture, which is the form the host's toolbar buttons take.
        /// </summary>
        public sealed class ConvertImage : System.Windows.Forms.AxHost
        {
            /// <summary>
            /// The private constructor stops anyone creating an AxHost control from this class;
            /// only the static Convert is meant to be used.
            /// </summary>
            private ConvertImage() :
                    base(null)
            {
            }

            /// <summary>
            /// Returns a picture object the host can assign to a button's picture or mask; image is
            /// passed through as it stands with no resizing.
            /// </summary>
            public static stdole.IPictureDisp Convert(System.Drawing.Image image)
            {
                // GetIPictureDispFromPicture returns object, so the cast to IPictureDisp is needed
                // for the stdole-typed return.
                return ((stdole.IPictureDisp)(System.Windows.Forms.AxHost.GetIPictureDispFromPicture(image)));
            }
        }
    }
}
