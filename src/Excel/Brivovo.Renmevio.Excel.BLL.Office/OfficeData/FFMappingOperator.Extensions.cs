namespace Brivovo.Renmevio.Excel.BLL.OfficeData
{
    using Brivovo.Renmevio.Excel.BLL.OfficeData.Schema;
    using System;
    using System.Linq;
    using System.Text;
    using System.Xml;

    /// <summary>
    /// 函数映射集扩展方法
    /// </summary>
    public static class FFMappingExtensions
    {
        /// <summary>
        /// Appends the specified xml document.
        /// </summary>
        /// <param name="root">The root.</param>
        /// <param name="xmlDocument">The XML document.</param>
        /// <param name="elementName">The element name.</param>
        /// <param name="elementValue">The element value.</param>
        public static void Append(this XmlElement root, XmlDocument xmlDocument, string elementName, string elementValue)
        {
            // The value is set as InnerText, so markup characters in it are escaped rather than
            // parsed as XML.
            XmlElement tmp = xmlDocument.CreateElement(elementName);
            tmp.InnerText = elementValue;
            root.AppendChild(tmp);
        }

        /// <summary>
        /// Appends the specified xml document.
        /// </summary>
        /// <param name="root">The root.</param>
        /// <param name="xmlDocument">The XML document.</param>
        /// <param name="element">The element.</param>
        public static void Append(this XmlElement root, XmlDocument xmlDocument, XmlElement element)
        {
            // element must come from the same document as root, because AppendChild rejects a node
            // created by another document.
            root.AppendChild(element);
        }

        /// <summary>
        /// Gets the name of the inner text.
        /// </summary>
        /// <param name="root">The root.</param>
        /// <param name="tagName">Name of the tag.</param>
        /// <returns></returns>
        public static string GetInnerText(this XmlNode root, string tagName)
        {
            // Only direct children are searched, and the first one whose name matches ignoring
            // case wins.
            foreach (XmlNode node in root.ChildNodes)
            {
                if (string.Compare(node.Name, tagName, true) == 0)
                {
                    return node.InnerText;
                }
            }

            // A missing element returns an empty string, not null, so callers cannot tell it apart
            // from an empty element.
            return string.Empty;
        }

        /// <summary>
        /// To the function string.
        /// </summary>
        /// <param name="function">The function.</param>
        /// <param name="isTarget">if set to <c>true</c> [is target].</param>
        /// <returns></returns>
        public static string ToFunctionString(this FFMappingFunction function, bool isTarget)
        {

            StringBuilder sb = new StringBuilder();

            if (isTarget)
            {
                if (function.TargetFunction != null)
                {
                    if (function.TargetFunction.TargetParameters != null)
                    {
                        foreach (var parameter in function.TargetFunction.TargetParameters)
                        {
                            // A non-empty Value replaces the parameter name. For example, target
                            // parameters (A, "") and (B, "2") give "F(A,2)".
                            sb.Append(!string.IsNullOrEmpty(parameter.Value) ? parameter.Value : parameter.Name);
                            sb.Append(',');
                        }
                    }

                    return string.Format("{0}({1})", function.TargetFunction.Name, sb.ToString().TrimEnd(','));
                }

            }
            else
            {
                if (function.Parameters != null)
                {
                    foreach (var parameter in function.Parameters)
                    {
                        sb.Append(parameter.Name);
                        sb.Append(',');
                    }
                }

                return string.Format("{0}({1})", function.Name, sb.ToString().TrimEnd(','));
            }

            // This is reached only when isTarget is set and TargetFunction is null.
            return string.Empty;
        }
    }
}
