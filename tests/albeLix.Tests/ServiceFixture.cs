using System;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Sockets;
using albeLix.Tools.Infrastructure;
using Xunit;

namespace albeLix.Tests
{
    /// <summary>
    /// Starts the data service stand-in on a free 127.0.0.1 port with a new database, and points the
    /// program's ServerUrl at it.
    /// </summary>
    public class ServiceFixture : IDisposable
    {
        public readonly string Url;
        private readonly DataService.Service service;

        public ServiceFixture()
        {
            // Port 0 asks the OS for a free port. The listener is stopped so the service can bind
            // that port.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            Url = "http://127.0.0.1:" + port + "/albelix/";
            // A new database file for each fixture, so no rows from earlier runs are seen.
            service = new DataService.Service(Url, Path.Combine(Path.GetTempPath(), "albelix-" + Guid.NewGuid().ToString("N") + ".db"));
            service.Start();
            // Code that reads ServerUrl from config reaches this service.
            Gfunc.SaveConfigValue("ServerUrl", Url);
        }

        public void AddMember(string cardId, string type, string residual, string branch = "0000", string status = "0")
        {
            // card_no equals card_id. residual is stored as given, so tests can pass a cipher or
            // deliberate junk.
            DbHelper.Instance.ExecuteSql("insert into t_rm_vip_info (card_id, card_no, card_type, vip_name, mobile, residual_amt, branch_no, card_status, oper_id, oper_date) values (@id, @id, @type, @name, '13800000000', @amt, @branch, @status, '1001', @date)",
                new SqlParameter("@id", cardId), new SqlParameter("@type", type), new SqlParameter("@name", "会员" + cardId),
                new SqlParameter("@amt", residual), new SqlParameter("@branch", branch), new SqlParameter("@status", status), new SqlParameter("@date", DateTime.Now));
        }

        public void Dispose()
        {
            service.Dispose();
        }
    }

    /// <summary>
    /// One fixture is shared by every class in the "service" collection. xUnit runs those classes
    /// one after another, so the shared database and config are not raced.
    /// </summary>
    [CollectionDefinition("service")]
    public class ServiceCollection : ICollectionFixture<ServiceFixture>
    {
    }
}
