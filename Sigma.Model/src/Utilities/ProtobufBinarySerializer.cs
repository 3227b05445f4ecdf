/*
 * Writes and reads protobuf-net objects to files and streams, with an optional backup copy of each
 * file. Every file write goes through one temporary file, which is then copied to the target and,
 * when backups are on, to the target name with protobackup appended. A failed read falls back to
 * that backup. Each public call runs its work through ThreadPoolHelper.StaticStartJoin under the
 * lock in ProtobufMutex, the same lock the deep cloner takes, so these protobuf operations do not
 * overlap one another.
 */
namespace Sigma.Model.Utilities
{
    using System.IO;

    public class ProtobufBinarySerializer : ISimpleStreamSerializer
    {
        #region Constructor
        private const string BACKUPEXT = "protobackup";
        private bool mBackupfile = true;
        /// <summary>
        /// Only the first instance prepares the serializer for SigmaTestResult; the static flag
        /// makes later instances skip that step.
        /// </summary>
        public ProtobufBinarySerializer()
        {
            if (!bSerializersInitialized)
            {
                bSerializersInitialized = true;
                this.ProjectSpecificInitialization();
            }
        }

        public ProtobufBinarySerializer(bool backupFile) : this()
        {
            this.mBackupfile = backupFile;
        }

        private void ProjectSpecificInitialization()
        {
            ProtoBuf.Serializer.PrepareSerializer<Sigma.Model.Data.SigmaTestResult>();
        }
        #endregion

        #region serialization/deserialization helpers
        private static volatile bool bSerializersInitialized = false;

        /// <summary>
        /// Serializes into the fixed temporary file and then copies it over the target, so callers
        /// hold the protobuf lock to keep two writers from sharing that temporary file.
        /// </summary>
        private void serializeNonThreaded<T>(string filename, T objectToSerialize)
        {
            using (FileStream fileStream = File.Create("\\ResidentFlash2\\tempSer.bin"))
            {
                ProtoBuf.Serializer.Serialize<T>(fileStream, objectToSerialize);
                fileStream.Flush();
            }
            File.Copy("\\ResidentFlash2\\tempSer.bin", filename, true);
            if (this.mBackupfile)
            {
                File.Copy("\\ResidentFlash2\\tempSer.bin", filename + BACKUPEXT, true);
            }
        }

        public void Serialize<T>(string filename, T objectToSerialize)
        {
            DelegateVoidReturnVoidParam thrIndependent = ()=>
                {
                    lock (ProtobufMutex.protobuflock)
                    {
                        this.serializeNonThreaded<T>(filename, objectToSerialize);
                    }
                };
            ThreadPoolHelper.StaticStartJoin(thrIndependent);
        }

        private T deserializeUsingFilename<T>(string filename)
        {
            using (FileStream fs = File.OpenRead(filename))
            {
                return ProtoBuf.Serializer.Deserialize<T>(fs);
            }
        }

        /// <summary>
        /// On any read failure with backups on, the object is read from the backup file and written
        /// back out through serializeNonThreaded under the lock; if the backup read also throws,
        /// that exception reaches the caller. With backups off, a failure yields default(T).
        /// </summary>
        public T DeserializeNoThread<T>(string strFilename)
        {
            T result = default(T);
            try
            {
                result = this.deserializeUsingFilename<T>(strFilename);
            }

            catch
            {
                if (this.mBackupfile)
                {
                    string backupfilename = strFilename + BACKUPEXT;
                    result = this.deserializeUsingFilename<T>(backupfilename);
                    // When called from Deserialize this thread already holds the lock; C# locks
                    // are re-entrant, so the nested acquire does not block.
                    lock (ProtobufMutex.protobuflock)
                    {
                        this.serializeNonThreaded<T>(backupfilename, result);
                    }
                }
            }
            return result;
        }

        public T Deserialize<T>(string filename)
        {
            // The result is read from the captured variable after StaticStartJoin returns.
            T ret = default(T);
            DelegateVoidReturnVoidParam thrIndependent = ()=>
                {
                    // Takes the same lock as serialization, so a read cannot overlap a write of
                    // the same file.
                    lock (ProtobufMutex.protobuflock)
                    {
                        ret = this.DeserializeNoThread<T>(filename);
                    }
                };
            ThreadPoolHelper.StaticStartJoin(thrIndependent);
            return ret;
        }

        #endregion

        #region stream version

        public void Serialize<T>(Stream streamDestination, T objectToSerialize)
        {
            DelegateVoidReturnVoidParam thrIndependent = ()=>
                {
                    lock (ProtobufMutex.protobuflock)
                    {
                        ProtoBuf.Serializer.Serialize<T>(streamDestination, objectToSerialize);
                    }
                };
            ThreadPoolHelper.StaticStartJoin(thrIndependent);
        }

        public T Deserialize<T>(Stream streamSource)
        {
            T ret = default(T);
            DelegateVoidReturnVoidParam thrIndependent = ()=>
                {
                    lock (ProtobufMutex.protobuflock)
                    {
                        ret = ProtoBuf.Serializer.Deserialize<T>(streamSource);
                    }
                };
            ThreadPoolHelper.StaticStartJoin(thrIndependent);
            return ret;
        }

        #endregion
    }
}
