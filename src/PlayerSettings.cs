/*
 * Defines the launcher's persisted data shapes and the JSON helper that reads and writes them:
 * player preferences, a cache of protected-file stamps keyed by path, and the records and
 * exception used to report download progress and failed update files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace GameLauncher
{
    public sealed class PlayerSettings
    {
        public string GamePath { get; set; } = "";
        public bool Use64Bit { get; set; } = true;
    }

    // Loads and saves the launcher's JSON files.
    static class JsonFile
    {
        // Populate fills the new instance, so ProtectedFilesCache.Files keeps its case-insensitive
        // comparer.
        private static readonly JsonSerializerOptions Options = new() { PreferredObjectCreationHandling = JsonObjectCreationHandling.Populate, WriteIndented = true };

        public static T Load<T>(string path) where T : new() =>
            File.Exists(path) ? JsonSerializer.Deserialize<T>(File.ReadAllText(path), Options) ?? new T() : new T();

        public static void Save<T>(string path, T value) => File.WriteAllText(path, JsonSerializer.Serialize(value, Options));
    }

    sealed class ProtectedFilesCache
    {
        public string GamePath { get; set; } = "";
        public string ManifestFingerprint { get; set; } = "";
        /// <summary>
        /// Keys compare case-insensitively, so the same path in different casing maps to one stamp.
        /// </summary>
        public Dictionary<string, ProtectedFileStamp> Files { get; set; } = new(StringComparer.OrdinalIgnoreCase);
    }

    sealed class ProtectedFileStamp
    {
        public long Length { get; set; }
        public long LastWriteUtcTicks { get; set; }
    }

    sealed record UpdateFailure(string Path, string Reason);
    sealed record DownloadProgress(double Fraction, long BytesPerSecond);

    sealed class UpdateFilesException : Exception
    {
        /// <summary>
        /// Carries every failed file with its reason so the caller can report them together.
        /// </summary>
        public UpdateFilesException(List<UpdateFailure> failures) : base("One or more update files could not be downloaded.") => Failures = failures;
        public List<UpdateFailure> Failures { get; }
    }
}
