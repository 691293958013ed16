/*
 * Rebuilds an IRStreamable object from a CTBlob by copying its bytes out of unmanaged memory,
 * decoding them as UTF-8 and streaming the text in through an RStringReader.
 */
using FairCom.CtreeDb;
using renlaVio.Domain;
using System.Runtime.InteropServices;
using System.Text;

namespace renlaVio.Bridge.Core.DataAccess
{
    class BlobReader
    {
        public void Read(IRStreamable input, CTBlob blob)
        {
            int size = blob.GetSize();
            // A zero-size blob returns early and leaves input unchanged.
            if (size == 0)
                return;

            byte[] buffer = new byte[size];
            Marshal.Copy(blob.GetBlobData(), buffer, 0, size);
            blob = null;

            string txt = Encoding.UTF8.GetString(buffer);
            buffer = null;

            RStringReader reader = new RStringReader(ref txt);
            input.StreamIn(reader);
            reader = null;
            txt = null;
        }
    }
}
