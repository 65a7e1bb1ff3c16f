using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace GameLauncher.Tests
{
    public class StartTests
    {
        [Fact]
        public async Task UpdateFetchesStaleFilesOnceAndReportsWhatTheServerLacks()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string root = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/", game = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            probe.Stop();
            var files = new Dictionary<string, string> { ["data/a.pak"] = "aaa", ["data/b.pak"] = "bbb", ["c.pak"] = "ccc", ["gone.pak"] = "x" };
            var served = files.ToDictionary(f => f.Key, f => f.Value);
            served.Remove("gone.pak");
            served["files.xml"] = "<files>" + string.Concat(files.Select(f => $"<file path=\"{f.Key}\" size=\"{f.Value.Length}\" hash=\""
                + BitConverter.ToString(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(f.Value))).Replace("-", "") + "\" />")) + "</files>";
            var fetched = new List<string>();
            using var listener = new HttpListener { Prefixes = { root } };
            listener.Start();
            _ = Task.Run(async () =>
            {
                while (true)
                {
                    var context = await listener.GetContextAsync();
                    string path = context.Request.Url.AbsolutePath.TrimStart('/');
                    fetched.Add(path);
                    if (served.TryGetValue(path, out var text)) context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(text), 0, text.Length);
                    else context.Response.StatusCode = 404;
                    context.Response.Close();
                }
            });
            Directory.CreateDirectory(Path.Combine(game, "data"));
            File.WriteAllText(Path.Combine(game, "data/b.pak"), "old");
            File.WriteAllText(Path.Combine(game, "c.pak"), "ccc");
            Task Update() => FileUpdater.UpdateAsync(game, root + "files.xml", game + ".json", new Progress<DownloadProgress>());

            var error = await Assert.ThrowsAsync<UpdateFilesException>(Update);
            Assert.Equal("gone.pak", Assert.Single(error.Failures).Path);
            Assert.Equal(new[] { "files.xml", "data/a.pak", "data/b.pak", "gone.pak" }, fetched);
            Assert.Equal("bbb", File.ReadAllText(Path.Combine(game, "data/b.pak")));
            fetched.Clear();
            await Assert.ThrowsAsync<UpdateFilesException>(Update);
            Assert.Equal(new[] { "files.xml", "gone.pak" }, fetched);
        }

        [Theory]
        [InlineData(true, "bin64")]
        [InlineData(false, "bin32")]
        public void ClientPathAndArgumentsFollowSettings(bool use64Bit, string folder)
        {
            var (client, arguments) = MainForm.ClientCommand(new PlayerSettings { GamePath = "/games/client", Use64Bit = use64Bit },
                new GameSettings { LoginServerAddress = "::1:2106", ClientAdditionalArgs = "-ng" });
            Assert.Equal(Path.Combine("/games/client", folder, "aion.bin"), client);
            Assert.Equal("-ip:::1 -port:2106 -ng -hwid:" + SecurityManager.GetHWID(), arguments);
        }
    }
}
