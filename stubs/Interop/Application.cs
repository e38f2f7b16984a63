// Stand-in, not the product's code: the Excel interop members that the add-in
// calls and that src/excel.bll/Generated does not declare (called members only).
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
#pragma warning disable 1591

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Declares the called Excel application, workbook and worksheet members as COM dispatch
    /// interfaces, with each property accessor and method carrying its DispId.
    /// </summary>
    [Guid("000208D5-0000-0000-C000-000000000046")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Application : AppEvents_Event
    {
        Range ActiveCell { [DispId(305)] get; }

        object ActiveSheet { [DispId(307)] get; }

        Window ActiveWindow { [DispId(759)] get; }

        Workbook ActiveWorkbook { [DispId(308)] get; }

        XlCalculation Calculation { [DispId(316)] get; [DispId(316)] set; }

        MultiThreadedCalculation MultiThreadedCalculation { [DispId(2764)] get; }

        RTD RTD { [DispId(2231)] get; }

        bool ScreenUpdating { [DispId(382)] get; [DispId(382)] set; }

        object StatusBar { [DispId(386)] get; [DispId(386)] set; }

        Workbooks Workbooks { [DispId(572)] get; }
    }

    [Guid("00024413-0000-0000-C000-000000000046")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface AppEvents_Event
    {
        event AppEvents_SheetChangeEventHandler SheetChange;
    }

    [Guid("000208DA-0000-0000-C000-000000000046")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Workbook
    {
        object CustomDocumentProperties { [DispId(1132)] get; }

        [DispId(175)]
        void SaveCopyAs([MarshalAs(UnmanagedType.Struct)][Optional][In] object Filename);
    }

    [Guid("000208D8-0000-0000-C000-000000000046")]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Worksheet
    {
        [DispId(197)]
        [SpecialName]
        Range get_Range([MarshalAs(UnmanagedType.Struct)][In] object Cell1, [MarshalAs(UnmanagedType.Struct)][Optional][In] object Cell2);
    }
}
