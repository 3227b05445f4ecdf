/*
 * Splits a file into fixed-size segments and returns any one segment as Base64 or as plain text,
 * so a large file can be sent piece by piece. Base64FileOpFactory hands out one shared default
 * instance with 100000-byte segments. SetFile must succeed before Segments, PredictedBase64Length
 * or GetChunk are used, since all three read the FileInfo it stores.
 */
namespace Sigma.Model.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class Base64FileOpFactory
    {
        /// <summary>
        /// One static instance, so every caller of the factory shares the file last set on it.
        /// </summary>
        private static IBase64FileOp sDefault = new Base64FileOp();

        public static IBase64FileOp GetDefaultIBase64FileOp
        {
            get
            {
                return sDefault;
            }
        }
    }

    public class Base64FileOp : IBase64FileOp
    {
        #region Consturctor

        public Base64FileOp()
        {
            maxBytesPerSegment = 100000; //bytes per send
        }

        public Base64FileOp(int bytesPerSegment)
        {
            maxBytesPerSegment = bytesPerSegment;
        }
        #endregion

        private readonly int maxBytesPerSegment;
        private FileInfo mFileInfo;

        #region ISegmentFileOp Members

        public bool SetFile(string filename)
        {
            if (File.Exists(filename) == false)
            {
                return false;
            }
            mFileInfo = new FileInfo(filename);
            return true;
        }

        /// <summary>
        /// Rounds up: a 250000-byte file with 100000-byte segments gives 3 segments; an empty file
        /// gives 0.
        /// </summary>
        public int Segments
        {
            get
            {
                // number of fragments
                return (int)Math.Ceiling(mFileInfo.Length * 1.0 / (double)this.maxBytesPerSegment);
            }
        }

        public long PredictedBase64Length
        {
            get
            {
                return Base64Utility.PredictedBase64Length(this.mFileInfo.Length);
            }
        }
        /// <returns>null if seg error</returns>
        public string GetChunk(uint segment,bool base64)
        {
            // Segments are numbered from 1 and 0 is treated as 1; a number past Segments, or any
            // number for an empty file, returns null.
            if (segment == 0)
            {
                segment = 1;
            }
            if (segment <= Segments)
            {
                // open the file for reading
                using (FileStream fs = mFileInfo.OpenRead())
                {
                    // buffer to hold the file chunk being read
                    List<byte> lbtRead = new List<byte>();
 
                    // seek the file pointer to the start of the segment
                    fs.Seek(((segment - 1) * maxBytesPerSegment), SeekOrigin.Begin);
                    // read in chunks from the file
                    int c=0;
                    // Reads byte by byte until the segment size or end of file, so the last
                    // segment is shorter: segment 3 of a 250000-byte file starts at offset 200000
                    // and yields 50000 bytes.
                    for(int n=0;n<maxBytesPerSegment;n++)
                    {
                        c=fs.ReadByte(); // read a byte and store it in the read buffer
                        if (c == -1)
                        { 
                            break;
                        }
                         lbtRead.Add((byte)(c)); 
                    }
                    String strRet_Data = null;

                    // The base64 flag chooses between Base64 text and a direct byte-to-string
                    // conversion of the same bytes.
                    if (base64)
                    {
                        strRet_Data = Base64Utility.Base64EncodeBytes(lbtRead.ToArray());
                    }
                    else
                    {
                        strRet_Data = StringHelper.ConvertByteToString(lbtRead.ToArray());
                    }
                    return strRet_Data;
                }
            }
            else
            {
                return null;
            }
        }
        #endregion
    }
}
