using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using albeLix.Tools.Infrastructure;
using albeLix.Tools.Infrastructure.WebApi;
using CaldeTro;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace albeLix.Tests
{
    [Collection("service")]
    public class InfrastructureTests
    {
        private static string NewDir()
        {
            var dir = Path.Combine(Path.GetTempPath(), "albelix-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Names ending in "/" become folder entries with no data. Each file holds "data:" plus its
        /// own name, so its content shows which entry it came from.
        /// </summary>
        private static string MakeZip(params string[] entries)
        {
            var file = Path.Combine(NewDir(), "t.zip");
            using (var zip = new ZipOutputStream(File.Create(file)))
            {
                foreach (var name in entries)
                {
                    zip.PutNextEntry(new ZipEntry(name));
                    if (!name.EndsWith("/"))
                    {
                        var data = Encoding.UTF8.GetBytes("data:" + name);
                        zip.Write(data, 0, data.Length);
                    }
                }
            }
            return file;
        }

        [Fact]
        public void UnZip_ExtractsFilesAndFolders()
        {
            // Only the folder name is passed, so extraction into a target relative to the working
            // directory is covered.
            var target = Path.GetFileName(NewDir());
            Directory.CreateDirectory(target);
            UnZipClass.UnZip(MakeZip("a.txt", "sub/", "sub/b.txt"), target);
            Assert.Equal("data:a.txt", File.ReadAllText(Path.Combine(target, "a.txt")));
            Assert.Equal("data:sub/b.txt", File.ReadAllText(Path.Combine(target, "sub", "b.txt")));
        }

        [Fact]
        public void UnZip_RefusesEntryOutsideTarget()
        {
            var root = NewDir();
            var target = Path.Combine(root, "out");
            Directory.CreateDirectory(target);
            // An entry climbing out with "../" is refused, and nothing is written beside the
            // target.
            Assert.Throws<InvalidDataException>(() => UnZipClass.UnZip(MakeZip("../evil.txt"), target));
            Assert.False(File.Exists(Path.Combine(root, "evil.txt")));
        }

        [Fact]
        public void UnZip_MissingTargetThrows()
        {
            // The target folder must already exist; it is not created.
            Assert.Throws<FileNotFoundException>(() => UnZipClass.UnZip(MakeZip("a.txt"), Path.Combine(NewDir(), "none")));
        }

        [Fact]
        public void GetValidateData_ConvertsOrFallsBack()
        {
            // Input is trimmed. Blank or null gives the type's default (0), and text that cannot
            // be parsed gives the fallback (7).
            Assert.Equal(12, utility.GetValidateData(TypeCode.Int32, " 12 ", null));
            Assert.Equal(0m, utility.GetValidateData(TypeCode.Decimal, "", null));
            Assert.Equal(7, utility.GetValidateData(TypeCode.Int32, "abc", 7));
            Assert.Equal(0, utility.GetValidateData(TypeCode.Int32, null, null));
            Assert.Equal(new DateTime(2024, 5, 6), utility.GetValidateData(TypeCode.DateTime, "2024-05-06", null));
            // A blank date gives the fixed date shown, not the fallback. Only text that cannot be
            // parsed uses the fallback.
            Assert.Equal(new DateTime(1900, 1, 1), utility.GetValidateData(TypeCode.DateTime, " ", DateTime.Today));
            Assert.Equal(DateTime.Today, utility.GetValidateData(TypeCode.DateTime, "not a date", DateTime.Today));
            // A Boolean comes back as the string "True". An int becomes the char with that code:
            // 65 gives 'A'.
            Assert.Equal("True", utility.GetValidateData(TypeCode.Boolean, true, null));
            Assert.Equal('A', utility.GetValidateData(TypeCode.Char, 65, null));
            Assert.Equal('5', utility.GetValidateData(TypeCode.Char, '5', null));
        }

        private static int FreePort()
        {
            // Binding port 0 lets the OS pick a free port, which is read and then released for
            // reuse.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        [Fact]
        public void PostHttp_SendsFormBody()
        {
            // HttpListener prefixes must end with "/".
            string url = "http://127.0.0.1:" + FreePort() + "/form/";
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(url);
                listener.Start();
                string received = null;
                // GetContext blocks, so the server runs on a task while PostHttp runs on this
                // thread.
                var server = Task.Run(() =>
                {
                    var ctx = listener.GetContext();
                    using (var reader = new StreamReader(ctx.Request.InputStream))
                        received = reader.ReadToEnd();
                    var reply = Encoding.UTF8.GetBytes(" 好 ");
                    ctx.Response.OutputStream.Write(reply, 0, reply.Length);
                    ctx.Response.Close();
                });
                var result = WebApiHelper.PostHttp(url, new Dictionary<object, object> { { "a", "x y" }, { "b", 2 } });
                // Waiting lets the server task set received before it is asserted, up to 5 s.
                server.Wait(5000);
                Assert.True(result.Item1);
                // The reply " 好 " comes back trimmed.
                Assert.Equal("好", result.Item2);
                // The form body keeps insertion order, and a space encodes as "+".
                Assert.Equal("a=x+y&b=2", received);
            }
        }

        [Fact]
        public void PostHttp_RefusedConnectionGivesReason()
        {
            // The port was just released with nothing listening, so the connection is refused.
            // PostHttp returns false with a "net error：" reason instead of throwing.
            var result = WebApiHelper.PostHttp("http://127.0.0.1:" + FreePort() + "/", new Dictionary<object, object> { { "a", "1" } });
            Assert.False(result.Item1);
            Assert.StartsWith("net error：", result.Item2);
        }

        [Fact]
        public void ConfigValues_SavedThenRead()
        {
            string key = "TestKey" + Guid.NewGuid().ToString("N");
            Assert.Equal("none", Gfunc.GetConfigValue(key, "none"));
            Gfunc.SaveConfigValue(key, "值1");
            // A second save overwrites the first; it does not add a duplicate key.
            Gfunc.SaveConfigValue(key, "值2");
            Assert.Equal("值2", Gfunc.GetConfigValue(key, "none"));
        }
    }
}
