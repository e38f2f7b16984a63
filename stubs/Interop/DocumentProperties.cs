// Stand-in, not the product's code: the Office core document-property interfaces
// that ExcelHelper calls (called members only).
using System.Collections;
using System.Runtime.InteropServices;
#pragma warning disable 1591

namespace Microsoft.Office.Core
{
    /// <summary>
    /// Custom document properties: the collection enumerates and adds entries, each with Name and
    /// Value.
    /// </summary>
    [Guid("2DF8D04D-5BFA-101B-BDE5-00AA0044DE52")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface DocumentProperties : IEnumerable
    {
        [DispId(3)]
        DocumentProperty Add([In] string Name, [In] bool LinkToContent, [Optional][In] object Type, [Optional][In] object Value, [Optional][In] object LinkSource);
    }

    [Guid("2DF8D04E-5BFA-101B-BDE5-00AA0044DE52")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface DocumentProperty
    {
        string Name { [DispId(3)] get; }

        object Value { [DispId(0)] get; [DispId(0)] set; }
    }
}
