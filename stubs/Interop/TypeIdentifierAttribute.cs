// Stand-in, not the product's code: Mono has no NoPIA type equivalence, so the
// [TypeIdentifier] of src/excel.bll/Generated binds to this plain attribute
// instead of System.Runtime.InteropServices.TypeIdentifierAttribute. The interop
// interfaces then stay ordinary [ComImport] interfaces of the product assembly,
// which the stand-in Excel (stubs/ExcelHost) can implement.
using System;

namespace Microsoft.Office.Interop.Excel
{
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Enum | AttributeTargets.Delegate | AttributeTargets.Struct)]
    public sealed class TypeIdentifierAttribute : Attribute
    {
        public TypeIdentifierAttribute()
        {
        }

        public TypeIdentifierAttribute(string scope, string identifier)
        {
        }
    }
}
