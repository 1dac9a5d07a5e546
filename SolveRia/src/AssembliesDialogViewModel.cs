/*
 * Lists the assemblies in the global assembly cache so a user can pick one in a dialog. The
 * constructor fills Assemblies once by walking an AssemblyCacheEnumerator, which wraps the fusion
 * COM enumeration and hands back one IAssemblyName per call until it returns null. Each name is
 * wrapped in an AssemblyDescription and copied into an AssemblyViewModel. Only entries whose
 * processor architecture suits the current process are kept. SelectedAssembly holds the choice,
 * and Save closes the hosting window with a positive result.
 */
using System;
using System.Runtime.InteropServices;
using SolveRia.ProjectReferences;
using Telerik.Windows.Controls;
using SolveRia.Properties;
using System.Data;
using System.IO;
using System.Linq;
using CECommonUI;
using System.Windows;
using Telerik.Windows.Data;
using System.Xml.Serialization;
using System.Text;
using static CECommonUI.MessageHandler;
using System.Security;

namespace SolveRia
{
    public class AssembliesDialogViewModel : ObservableObjectWithContext, IDisposable
    {
        public AssembliesDialogViewModel()
        {
            // The list is filled only here, so the dialog shows the cache as it was when the view
            // model was created.
            LoadGlobalAssemblies();
        }
        /// <summary>
        /// Created on first read, so LoadGlobalAssemblies can call it from the constructor before
        /// any other setup.
        /// </summary>
        public RadObservableCollection<AssemblyViewModel> Assemblies
        {
            get
            {
                if (assemblies == null)
                {
                    assemblies = new RadObservableCollection<AssemblyViewModel>();
                }
                return assemblies;
            }
        }

        private RadObservableCollection<AssemblyViewModel> assemblies;

        private void LoadGlobalAssemblies()
        {
            // Suspending notifications lets the clear and every add reach bound views as a single
            // refresh at ResumeNotifications.
            Assemblies.SuspendNotifications();
            Assemblies.Clear();

            // The parameterless enumerator applies no name filter, so every assembly in the global
            // assembly cache is visited.
            AssemblyCacheEnumerator assemblyEnum = new AssemblyCacheEnumerator();
            IAssemblyName assemblyName = assemblyEnum.GetNextAssembly();
            // A null name marks the end of the enumeration, and from then on the enumerator keeps
            // returning null.
            while (assemblyName != null)
            {
                AssemblyDescription ad = new AssemblyDescription(assemblyName);
                AssemblyViewModel av = new AssemblyViewModel()
                {
                    Name = ad.Name,
                    Culture = ad.Culture,
                    ProcessorArchitecture = ad.ProcessorArchitecture,
                    PublicKeyToken = System.Text.Encoding.Default.GetString(ad.PublicKeyToken),
                    Version = ad.Version,
                    Path = ad.Path
                };

                // In a 64-bit process only entries marked exactly "x86" are dropped. In a 32-bit
                // process any architecture containing "64" is dropped, such as "AMD64" or "IA64".
                // Entries with no architecture are kept in both cases.
                if (Environment.Is64BitProcess)
                {
                    if (ad.ProcessorArchitecture == null || !ad.ProcessorArchitecture.Equals("x86"))
                        Assemblies.Add(av);
                }
                else
                {
                    if (ad.ProcessorArchitecture == null || !ad.ProcessorArchitecture.Contains("64"))
                        Assemblies.Add(av);
                }

                assemblyName = assemblyEnum.GetNextAssembly();
            }

            Assemblies.ResumeNotifications();
        }

        public AssemblyViewModel SelectedAssembly
        {
            get => selectedAssembly;
            set
            {
                selectedAssembly = value;
                OnPropertyChanged(nameof(SelectedAssembly));
            }
        }
        private AssemblyViewModel selectedAssembly;

        /// <summary>
        /// A null window is ignored. Otherwise the dialog result is set to true before closing, so
        /// the caller sees the dialog as accepted.
        /// </summary>
        public void Save(RadWindow w, RadTabControl c)
        {
            if (w != null)
            {
                w.DialogResult = true;
                w.Close();
            }
        }
    }
    /// <summary>
    /// Each instance walks the cache once. Calls to GetNextAssembly return names in cache order
    /// until the first null.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class AssemblyCacheEnumerator
    {
        private IAssemblyEnum assemblyEnumerator = null;
        private bool done = false;

        public AssemblyCacheEnumerator()
        {
            Initialise(null);
        }

        public AssemblyCacheEnumerator ( string assemblyName )
        {
            Initialise(assemblyName);
        }

        /// <summary>
        /// A non-null name is parsed as an assembly display name and used as a filter. Any negative
        /// HRESULT from either fusion call is turned into a managed exception, so a constructed
        /// enumerator always has a live COM enumerator.
        /// </summary>
        private void Initialise ( string assemblyName )
        {
            IAssemblyName fusionName = null;
            int hr = 0;

            if ( assemblyName != null )
            {
                // Create an assembly name object to filter the enumeration
                hr = FusionImports.CreateAssemblyNameObject ( out fusionName, assemblyName,
                    CREATE_ASM_NAME_OBJ_FLAGS.CANOF_PARSE_DISPLAY_NAME, IntPtr.Zero);					
                if (hr < 0)
                    Marshal.ThrowExceptionForHR ( hr );
            }

            // Get an AssemblyEnum interface pointer for the global assembly cache
            hr = FusionImports.CreateAssemblyEnum(out this.assemblyEnumerator, IntPtr.Zero, fusionName,
                ASM_CACHE_FLAGS.ASM_CACHE_GAC, IntPtr.Zero);
            if (hr < 0)
                Marshal.ThrowExceptionForHR(hr);			
        }

        /// <summary>
        /// The done flag stops calls to the COM enumerator after it reports the end, so extra calls
        /// safely return null again.
        /// </summary>
        public IAssemblyName GetNextAssembly()
        {
            int hr = 0;
            IAssemblyName fusionName = null;

            if ( this.done )
                return null;

            hr = this.assemblyEnumerator.GetNextAssembly( 0 /* reserved */, out fusionName, 0 /* reserved */);
            if ( hr < 0 )
                Marshal.ThrowExceptionForHR ( hr );

            if ( fusionName == null )
            {
                this.done = true;
                return null;
            }

            return fusionName;
        }
    }
}
