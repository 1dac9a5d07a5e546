/*
 * Picks the connector from the account's ExchangeMailProtocol: MsGraph gets a GraphConnector, and
 * any other value gets an EwsConnector.
 */
using System;
using System.Threading;
using CEClassBuilder;
using CECommon;
using CEImport.Settings;

namespace CEImport.BaseConnectors
{
    /// <summary>
    /// Makes the connector of a mail account's protocol.
    /// </summary>
    public static class MailConnectorFactory
    {
        public static BaseConnector Create(BaseAccountSettings account, Importer importer, bool isTest, IProgress<object> progress, CancellationToken ct)
        {
            switch (account.ExchangeMailProtocol)
            {
                case ExchangeMailProtocols.MsGraph:
                    return new GraphConnector(importer, isTest, progress, ct);
                // This branch covers every protocol value other than MsGraph.
                default:
                    return new EwsConnector(importer, isTest, progress, ct);
            }
        }
    }
}
