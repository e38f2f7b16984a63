/*
 * Placeholder tokens for function and class templates; each value must appear in the templates
 * exactly as written, braces and dollar sign included.
 */
namespace Brivovo.Renmevio.Office.Core.Consts
{
    /// <summary>
    /// Excel-DNA 函数模板与类模板中的占位标签
    /// </summary>
    public static class ConstTemplateLabel
    {
        public const string FunctiontemplateFunctionnameandparameters = "{$FunctionNameAndParameters}";

        public const string FunctiontemplateCategory = "{$Category}";

        public const string FunctiontemplateDescription = "{$Description}";

        public const string FunctiontemplateFunctionscript = "{$FunctionScript}";

        public const string ClasstemplateClassname = "{$ClassName}";

        public const string ClasstemplateFunctions = "{$Functions}";
    }
}
