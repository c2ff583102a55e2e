// Stand-in for Firebase Storage (Firebase.Storage), the cloud file store behind the game's cloud saves and the
// data editor's packs. The server can't be had here: this small replacement keeps the files in a local folder,
// given by the setting FIREBASE_STORAGE_PATH (default: a "firebase-storage" folder under the system temp folder).
// Each call does its work at once and returns its task completed, so that the callers' polling and continuations
// see it done; a missing file faults it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;

namespace Firebase.Storage
{
    public class FirebaseStorage
    {
        public static FirebaseStorage DefaultInstance { get; } = new FirebaseStorage();

        // the setting is read at each use, as the tests give each run a folder of its own
        public StorageReference RootReference
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("FIREBASE_STORAGE_PATH");
                if (string.IsNullOrEmpty(folder))
                {
                    folder = Path.Combine(Path.GetTempPath(), "firebase-storage");
                }
                return new StorageReference(folder);
            }
        }
    }

    public class StorageReference
    {
        private readonly string _file;

        internal StorageReference(string file)
        {
            _file = file;
        }

        private string MetadataFile { get { return _file + ".metadata.json"; } }

        public StorageReference Child(string pathString)
        {
            return new StorageReference(Path.Combine(_file, pathString.Trim('/')));
        }

        public Task<Uri> GetDownloadUrlAsync()
        {
            return Completed(() => new Uri(ExistingFile()));
        }

        public Task<StorageMetadata> GetMetadataAsync()
        {
            return Completed(() =>
            {
                ExistingFile();
                var custom = new Dictionary<string, string>();
                if (File.Exists(MetadataFile))
                {
                    custom = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(MetadataFile));
                }
                return new StorageMetadata(custom);
            });
        }

        public Task<StorageMetadata> PutBytesAsync(byte[] bytes, MetadataChange customMetadata)
        {
            return Completed(() =>
            {
                Directory.CreateDirectory(Path.GetDirectoryName(_file));
                File.WriteAllBytes(_file, bytes);
                File.WriteAllText(MetadataFile, JsonSerializer.Serialize(customMetadata.CustomMetadata));
                return new StorageMetadata(customMetadata.CustomMetadata);
            });
        }

        public Task<byte[]> GetBytesAsync(long maxDownloadSizeBytes)
        {
            return Completed(() =>
            {
                if (new FileInfo(ExistingFile()).Length > maxDownloadSizeBytes)
                {
                    throw new InvalidOperationException("The file is larger than the maximum download size.");
                }
                return File.ReadAllBytes(_file);
            });
        }

        public Task GetFileAsync(string destinationFilePath)
        {
            return Completed(() => File.Copy(ExistingFile(), destinationFilePath, true));
        }

        public Task DeleteAsync()
        {
            return Completed(() =>
            {
                File.Delete(ExistingFile());
                File.Delete(MetadataFile);
            });
        }

        private static Task<T> Completed<T>(Func<T> work)
        {
            try
            {
                return Task.FromResult(work());
            }
            catch (Exception e)
            {
                return Task.FromException<T>(e);
            }
        }

        private static Task Completed(Action work)
        {
            return Completed(() =>
            {
                work();
                return true;
            });
        }

        private string ExistingFile()
        {
            if (!File.Exists(_file))
            {
                throw new FileNotFoundException("Object does not exist at location.", _file);
            }
            return _file;
        }
    }

    public class MetadataChange
    {
        public IDictionary<string, string> CustomMetadata { get; set; }
    }

    public class StorageMetadata
    {
        private readonly IDictionary<string, string> _customMetadata;

        internal StorageMetadata(IDictionary<string, string> customMetadata)
        {
            _customMetadata = customMetadata;
        }

        public string GetCustomMetadata(string key)
        {
            string value;
            return _customMetadata.TryGetValue(key, out value) ? value : null;
        }
    }
}
