// Stand-in for XNA 4.0's Microsoft.Xna.Framework.Storage (the save-game API), which MonoGame does not
// ship. Only the members that Game1 and PersistentData call. Each container keeps its files for real
// in a folder of its own under the user's data folder (ZombieP/NAME).
using System;
using System.IO;
using System.Threading;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        /// <summary>
        /// The device is this machine's disk: always there.
        /// </summary>
        public bool IsConnected
        {
            get { return true; }
        }

        public static IAsyncResult BeginShowSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            return Complete(new StorageDevice(), callback, state);
        }

        public static StorageDevice EndShowSelector(IAsyncResult result)
        {
            return (StorageDevice)((CompletedResult)result).Value;
        }

        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData,
                Environment.SpecialFolderOption.Create), "ZombieP", displayName);
            Directory.CreateDirectory(path);
            return Complete(new StorageContainer(path), callback, state);
        }

        public StorageContainer EndOpenContainer(IAsyncResult result)
        {
            return (StorageContainer)((CompletedResult)result).Value;
        }

        private static IAsyncResult Complete(object value, AsyncCallback callback, object state)
        {
            CompletedResult result = new CompletedResult(value, state);
            if (callback != null)
            {
                callback(result);
            }
            return result;
        }

        /// <summary>
        /// The work is done at once, so every result is handed back completed.
        /// </summary>
        private class CompletedResult : IAsyncResult
        {
            public readonly object Value;
            private readonly object m_State;

            public CompletedResult(object value, object state)
            {
                Value = value;
                m_State = state;
            }

            public object AsyncState { get { return m_State; } }
            public WaitHandle AsyncWaitHandle { get { return new ManualResetEvent(true); } }
            public bool CompletedSynchronously { get { return true; } }
            public bool IsCompleted { get { return true; } }
        }
    }

    public class StorageContainer : IDisposable
    {
        private readonly string m_Path;

        internal StorageContainer(string path)
        {
            m_Path = path;
        }

        public bool FileExists(string file)
        {
            return File.Exists(Path.Combine(m_Path, file));
        }

        public Stream OpenFile(string file, FileMode mode)
        {
            return File.Open(Path.Combine(m_Path, file), mode);
        }

        /// <summary>
        /// Each file is closed by its own stream, so closing the container has nothing left to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
