using CEImport.Settings;

namespace SolveRia
{
    /// <summary>
    /// Editor of an Exchange account (EWS or MS Graph).
    /// </summary>
    public class AccountTypeExchangeViewModel : AccountTypeMailViewModel
    {
        public AccountTypeExchangeViewModel(BaseAccountSettings account, AccountTypes accountType) : base(account, accountType)
        {
        }
    }
}
