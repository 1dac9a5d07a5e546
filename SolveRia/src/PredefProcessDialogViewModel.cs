/*
 * Presents a PredefProcessViewModel in a dialog, showing its Header and offering a save command
 * that closes the hosting RadWindow with a positive result.
 */
using System;
using Telerik.Windows.Controls;

namespace SolveRia
{
    public class PredefProcessDialogViewModel : ViewModelBase
    {
        public PredefProcessDialogViewModel(PredefProcessViewModel vm)
        {
            PredefProcessVm = vm;
        }

        public PredefProcessViewModel PredefProcessVm { get; set; }

        public String Header
        {
            get
            {
                return PredefProcessVm.Header;
            }
        }

        private DelegateCommand saveCommand;
        public DelegateCommand SaveCommand
        {
            get
            {
                if (saveCommand == null)
                {
                    // The command parameter must be the hosting RadWindow. A parameter of another
                    // type fails the cast, and a null one fails at DialogResult.
                    saveCommand = new DelegateCommand(p => this.Save((RadWindow)p), p => true);
                }
                return saveCommand;
            }
        }
        protected void Save(RadWindow w)
        {
            w.DialogResult = true;
            w.Close();
        }
        /// <summary>
        /// Base disposal runs only on an explicit Dispose call, not when called with disposing
        /// false.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                base.Dispose(true);
            }
        }
    }
}
