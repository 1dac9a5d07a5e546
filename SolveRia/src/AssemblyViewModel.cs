/*
 * A plain bindable holder for an assembly's identity parts and file path; its auto-properties
 * raise no change notifications, so values should be set before binding.
 */
using CEScripting;
using Telerik.Windows.Controls;

namespace SolveRia;

public class AssemblyViewModel : ViewModelBase
{
    public AssemblyViewModel()
    {
    }
    #region properties
    public string Name { get; set; }
    public string Version { get; set; }
    public string PublicKeyToken { get; set; }
    public string Culture { get; set; }
    public string ProcessorArchitecture { get; set; }
    public string Path { get; set; }
    #endregion
}
