/*
 * Holds an editable service name for a dialog whose command closes the RadWindow passed as its
 * parameter with DialogResult true; the command is always enabled and applies no check to Name.
 */
using CESelectionListBuilder;
using Telerik.Windows.Controls;

namespace SolveRia;

public class ServiceNameDialogViewModel : ViewModelBase
{
    public ServiceNameDialogViewModel(string name)
    {
        Name = name;
    }
    public string Name { get; set; }

    DelegateCommand createServiceCommand;
    public DelegateCommand CreateServiceCommand
    {
        get
        {
            if (createServiceCommand == null)
            {
                createServiceCommand = new DelegateCommand(
                (p) =>
                {
                    CreateService((RadWindow)p);
                },
                (p) =>
                {
                    return true;
                }
                );
            }
            return createServiceCommand;
        }
    }

    protected void CreateService(RadWindow w)
    {
        w.DialogResult = true;
        w.Close();
    }
}
