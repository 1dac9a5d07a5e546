/*
 * Round-trips a mail account through the XML configuration and checks how mail folder names are
 * shown in the folder tree. The save and the load both go through the static
 * CEBaseSettings.AccountList, so the class joins the Configuration collection, whose tests xUnit
 * runs one at a time.
 */
using CECommon;
using CEImport.Settings;
using SolveRia;
using Xunit;

namespace Brateria.Tests.Designer.Accounts
{
    [Collection("Configuration")]
    public class AccountSettingsTests
    {
        [Fact]
        public void AccountWithUsersAndFoldersSavesAndLoadsBack()
        {
            string file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "config.xml");
            var account = new BaseAccountSettings
            {
                Name = "Invoices",
                AccountType = AccountTypes.Exchange,
                ExchangeMailProtocol = ExchangeMailProtocols.MsGraph,
                HostName = "mail.example.test",
                AssignedServices = { "SERVER[1]" },
                MailAccountUsers = { new MailAccountUser("scan@example.test", "secret") { Mailbox = "invoices" } },
                MailFolders = { "Inbox/Invoices" },
                MailFolderAliases = { new MailFolderAlias("Inbox;Posteingang") }
            };
            CEBaseSettings.AccountList = new List<BaseAccountSettings> { account };
            new CEBaseSettings().SaveToXml(file);

            // Clearing the static list first means the asserted account can only come from the
            // file.
            CEBaseSettings.AccountList = null;
            new CEBaseSettings().LoadFromXml(file, false, false);

            BaseAccountSettings loaded = Assert.Single(CEBaseSettings.AccountList);
            Assert.Equal((account.Id, "Invoices", AccountTypes.Mail, ExchangeMailProtocols.MsGraph, "mail.example.test"), (loaded.Id, loaded.Name, loaded.AccountType, loaded.ExchangeMailProtocol, loaded.HostName));
            Assert.Equal(new[] { "SERVER[1]" }, loaded.AssignedServices);
            MailAccountUser user = Assert.Single(loaded.MailAccountUsers);
            Assert.Equal(("scan@example.test", "secret", "invoices"), (user.UserName, user.PassWord, user.Mailbox));
            Assert.Equal(new[] { "Inbox/Invoices" }, loaded.MailFolders);
            // The alias entry lists Inbox and Posteingang as names for one folder, so a path that
            // starts with Posteingang is rewritten to start with Inbox.
            Assert.Equal("Inbox/Rechnungen", loaded.UpdateFolderNameByAlias("Posteingang/Rechnungen"));
        }

        [Fact]
        public void FolderNameWithSlashIsShownOnceInFolderTree()
        {
            // The §§§ marker stands for a slash inside one folder name, so A§§§B must become the
            // single child A/B under Inbox, with C as its only child.
            var account = new BaseAccountSettings { AllMailFolders = { "Inbox/A§§§B", "Inbox/A§§§B/C" } };
            var folders = new MailAccountFoldersViewModel(account, null, false);
            folders.RefreshFolders();

            MailAccountFolderItemViewModel inbox = Assert.Single(folders.Folders);
            var child = (MailAccountFolderItemViewModel)Assert.Single(inbox.Children);
            Assert.Equal("A/B", child.FolderName);
            Assert.Single(child.Children);
        }
    }
}
