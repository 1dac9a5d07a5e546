using CECommonUI;
using CEImport.Settings;

namespace SolveRia
{
    /// <summary>
    /// Base of the editors of an account's type-specific settings, which read and write the
    /// account directly.
    /// </summary>
    public abstract class AccountTypeBaseViewModel : TreeViewItemViewModel
    {
        protected AccountTypeBaseViewModel(BaseAccountSettings account, AccountTypes accountType)
        {
            Account = account;
            AccountType = accountType;
        }

        public BaseAccountSettings Account { get; }

        public AccountTypes AccountType { get; }
    }
}
