/*
 * Turns a stored blob back into an object by copying its bytes out of unmanaged memory, decoding
 * them as UTF-8 and streaming that text into the object.
 */
using System.Runtime.InteropServices;
using System.Text;
using renlaVio.Domain;
using FairCom.CtreeDb;

namespace renlaVio.Bridge.CatalogConverter
{
    /// <summary>
    /// Read a blob into the stream object
    /// </summary>
    internal class BlobReader
    {
        public void Read(IRStreamable input, CTBlob blob)
        {
            var length = blob.GetSize();
            // An empty blob leaves the object's state as it was.
            if (length == 0)
                return;

            var byteBuffer = new byte[length];
            Marshal.Copy(blob.GetBlobData(), byteBuffer, 0, length);
            var text = Encoding.UTF8.GetString(byteBuffer);

            var ds = new RStringReader(ref text);
            input.StreamIn(ds);
        }
    }
}
