using System;

namespace renlaVio.CYTEREL.Addin.IPC
{
    /// <summary>
    /// The user cancelled saving the current document, so the requested project was not opened.
    /// </summary>
    public class DataCanNotBeLoadedException : Exception
    {
    }
}
