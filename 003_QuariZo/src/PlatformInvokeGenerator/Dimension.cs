/*
 * Declares two assembly-internal enums, one listing the C# access levels and one listing the
 * platforms that imports can target.
 */
using System.Runtime.InteropServices; // for DllImport
using System.Runtime.ExceptionServices; // for security critical 

using Microsoft.Win32;



namespace PlatformInvokeGenerator
{
    enum AccessModifiers
    {
        Public,
        Protected,
        Internal,
        Private,
        ProtectedInternal,
        PrivateProtected
    }

    /// <summary>
    /// Default numbering gives Win32 the value 0 and Osx the value 3.
    /// </summary>
    enum ImportPlatform
    {
        Win32,
        Win64,
        Linux64,
        Osx
    }

}
