using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace GameLauncher
{
    // Brings the game folder's protected files in line with the server's manifest.
    static class FileUpdater
    {
        public static async Task UpdateAsync(string gamePath, string filesLink, string cachePath, IProgress<DownloadProgress> progress)
        {
            using var client = new HttpClient();
            string manifest = await client.GetStringAsync(filesLink);
            string fingerprint = Sha256Hex(Encoding.UTF8.GetBytes(manifest));
            var cache = JsonFile.Load<ProtectedFilesCache>(cachePath);
            if (cache.GamePath != gamePath || cache.ManifestFingerprint != fingerprint)
                cache = new ProtectedFilesCache { GamePath = gamePath, ManifestFingerprint = fingerprint };

            var stale = XDocument.Parse(manifest).Root!.Elements("file")
                .Select(file => (Path: (string)file.Attribute("path")!, Size: (long)file.Attribute("size")!, Hash: (string)file.Attribute("hash")!))
                .Where(file => !IsCurrent(cache, Path.Combine(gamePath, file.Path), file.Path, file.Hash)).ToList();
            long total = stale.Sum(file => file.Size), done = 0;
            var clock = Stopwatch.StartNew();
            var failures = new List<UpdateFailure>();
            foreach (var file in stale)
            {
                string local = Path.Combine(gamePath, file.Path);
                try
                {
                    byte[] data = await client.GetByteArrayAsync(new Uri(new Uri(filesLink), file.Path));
                    Directory.CreateDirectory(Path.GetDirectoryName(local)!);
                    File.WriteAllBytes(local, data);
                    if (!IsCurrent(cache, local, file.Path, file.Hash)) failures.Add(new UpdateFailure(file.Path, "hash mismatch"));
                }
                catch (Exception ex) { failures.Add(new UpdateFailure(file.Path, ex.Message)); }
                done += file.Size;
                progress.Report(new DownloadProgress(total == 0 ? 1 : (double)done / total, (long)(done / Math.Max(clock.Elapsed.TotalSeconds, 0.001))));
            }
            JsonFile.Save(cachePath, cache);
            if (failures.Count > 0) throw new UpdateFilesException(failures);
        }

        internal static string Sha256Hex(byte[] data) => Convert.ToHexString(SHA256.HashData(data));

        // Current when the stamp still fits, else when the content hashes right, which stamps it
        // afresh.
        private static bool IsCurrent(ProtectedFilesCache cache, string local, string path, string hash)
        {
            var info = new FileInfo(local);
            if (!info.Exists) return false;
            if (cache.Files.TryGetValue(path, out var stamp) && stamp.Length == info.Length && stamp.LastWriteUtcTicks == info.LastWriteTimeUtc.Ticks) return true;
            if (!Sha256Hex(File.ReadAllBytes(local)).Equals(hash, StringComparison.OrdinalIgnoreCase)) return false;
            cache.Files[path] = new ProtectedFileStamp { Length = info.Length, LastWriteUtcTicks = info.LastWriteTimeUtc.Ticks };
            return true;
        }
    }
}
