/*
 * Reads, searches and edits a function-mapping XML file whose FFMapping root holds Function
 * elements. Queries go through Read with the file path and filter the resulting FFMappingFunction
 * objects. Add and Remove change the XmlDocument loaded by the constructor, write it with Save,
 * and then clear the path-keyed and per-function cache entries. RemoveFunction and InsertFunction
 * change only the in-memory document, so each batch of them must end with Save. Lookups of one
 * function by name and category are cached in DomainCache.
 */
namespace Brivovo.Renmevio.Excel.BLL.OfficeData.Schema
{
    using Brivovo.Renmevio.Excel.BLL.Functions.Convertor;
    using Brivovo.Renmevio.Excel.BLL.OfficeData.Schema;
    using Brivovo.Renmevio.Office.App.Base;
    using Brivovo.Renmevio.Office.Core.Consts;
    using Brivovo.Renmevio.Office.Core.Utils;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Xml;
    using System.Collections;
    /// <summary>
    /// 指标函数映射操作类
    /// </summary>
    public class FFMappingOperator : OperatorBase
    {
        #region Constructor

        /// <summary>
        /// Key pattern for GetFunction and ClearCache(name, category): a fixed prefix, then name
        /// and category joined by hyphens. Both are inserted as passed, so SUM and sum get
        /// different keys even though the lookup itself ignores case.
        /// </summary>
        private const string FunctionCacheKey = "4C5549CE-D53B-480A-8A48-B0262207FC57-{0}-{1}";

        protected string xmlFilePath;

        protected XmlDocument xmlDocument = new XmlDocument();

        /// <summary>
        /// Shared by all instances: the time the type was first used or the last backup was made.
        /// Save compares against it.
        /// </summary>
        private static DateTime dt = DateTime.Now;

        /// <summary>
        /// 初始化类FFMappingOperator的<see cref="FFMappingOperator"/>。
        /// </summary>
        /// <param name="filePath">The file path.</param>
        internal FFMappingOperator(string filePath)
        {
            // Load throws if the file is missing or malformed, so no instance exists without a
            // parsed document.
            this.xmlDocument.Load(filePath);
            this.xmlFilePath = filePath;
        }

        #endregion

        #region Property

        /// <summary>
        /// Gets the brivovo instance.
        /// </summary>
        /// <value>The brivovo instance.</value>
        public static FFMappingOperator BrivovoInstance
        {
            get
            {
                // Each access builds a new operator and reloads the file; an earlier instance
                // keeps its older XmlDocument.
                return Instance(RuntimeHelper.MapRootPath(ConstPath.BrivovoFFmappingXmlPath));                
            }
        }

        /// <summary>
        /// Gets the third party instance.
        /// </summary>
        /// <value>The third party instance.</value>
        public static FFMappingOperator ThirdPartyInstance
        {
            get
            {
                return Instance(RuntimeHelper.MapRootPath(ConstPath.ThirdPartyFFmappingXmlPath));                
            }
        }

        #endregion

        #region Static & Operation Method

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <returns></returns>
        public static FFMappingOperator GetInstance(string category)
        {
            // The comparison ignores case: brivovo selects the Brivovo file, and any other value,
            // including null, selects the third-party file.
            if (string.Compare(category, Office.Core.Utils.Category.Brivovo.ToString(), true) != 0)
            {
                return ThirdPartyInstance;
            }

            return BrivovoInstance;
        }

        /// <summary>
        /// Instances the specified file path.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns></returns>
        private static FFMappingOperator Instance(string filePath)
        {
            return new FFMappingOperator(filePath);
        }
        /// <summary>
        /// Gets the functions.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<FFMappingFunction> GetFunctions()
        {
            // Items is null when the file holds no Function elements, hence the empty array.
            // Dropping entries without a Name lets later filters call Name without a null check.
            var functions = (this.Read<FFMapping>(this.xmlFilePath).Items ?? new FFMappingFunction[0]);

            return functions.Where(function => !string.IsNullOrEmpty(function.Name));
        }

        /// <summary>
        /// Gets the functions.
        /// </summary>
        /// <param name="prefix">检索的前缀.</param>
        /// <param name="category">检索分类.</param>
        /// <returns></returns>
        public IEnumerable<FFMappingFunction> GetFunctions(string prefix, string category)
        {
            var functions = this.GetFunctions();

            // A function matches when its category equals the given one ignoring case, or no
            // category is given, and the prefix is empty or occurs in the upper-cased Name or
            // Description. The prefix itself is not upper-cased, so SU finds SUM and su does not.
            return from function in functions
                   where (string.Compare(function.Category, category, true) == 0 || string.IsNullOrEmpty(category))
                         && (string.IsNullOrEmpty(prefix) || function.Name.ToUpper().IndexOf(prefix) != -1 || !((function.Description ?? string.Empty).ToUpper().IndexOf(prefix) == -1))
                   select function;
        }

        /// <summary>
        /// Gets the function.
        /// </summary>
        /// <param name="datasourceparameterSqlTypes">The parameter SqlTypes.</param>
        /// <returns></returns>
        public FFMappingFunction GetFunctionByParameterSqlTypes(Hashtable datasourceparameterSqlTypes)
        {
            var functions = this.GetFunctions(null,Office.Core.Utils.Category.Brivovo.ToString());
            foreach (var item in functions)
            {
                if (item.Parameters != null)
                {
                    var lastParamSqlType = item.Parameters.Length > 0 ? item.Parameters[item.Parameters.Length - 1].SqlType : null;
                    // && binds tighter than ||: the table size must equal the parameter count, or
                    // be one less when the last parameter's SqlType is empty or 0. E.g. SqlTypes
                    // 5, 7, 0 accept a table of two or three entries.
                    if (datasourceparameterSqlTypes.Count == item.Parameters.Length ||
                        (string.IsNullOrEmpty(lastParamSqlType) || lastParamSqlType == "0")
                        && datasourceparameterSqlTypes.Count == item.Parameters.Length - 1)
                    {
                        var blIsEqual = true;
                        foreach (var parameter in item.Parameters)
                        {
                            // Every parameter with a real SqlType must be a key in the table;
                            // empty or 0 ones are skipped. With keys 5 and 7 and SqlTypes 5, 7, 0
                            // this passes, and since functions are tried in file order, the first
                            // such function is returned.
                            if (!string.IsNullOrEmpty(parameter.SqlType) && parameter.SqlType != "0" && !datasourceparameterSqlTypes.ContainsKey(parameter.SqlType))
                            {
                                blIsEqual = false;
                                break;
                            }
                        }
                        if (blIsEqual)
                            return item;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 根据函数名、函数分类，查找指标函数定义
        /// </summary>
        /// <param name="name">名称</param>
        /// <param name="category">函数分类</param>
        /// <returns></returns>
        public FFMappingFunction GetFunction(string name, string category)
        {
            var cacheKey = string.Format(FunctionCacheKey, name, category);
            object values;
            // Only hits are cached, so an unmatched name and category re-reads the mapping on each
            // call. An empty name returns null before any read.
            if (!DomainCache.Contains(cacheKey))
            {
                if (string.IsNullOrEmpty(name))
                {
                    return null;
                }

                var functions = this.GetFunctions();

                // Takes the first match in file order, ignoring case on both fields.
                // InsertFunction puts new entries first, so a re-added function wins.
                var function = functions.FirstOrDefault(f => string.Compare(f.Name, name, true) == 0 && string.Compare(f.Category, category, true) == 0);
                if (function != null)
                {
                    DomainCache.SetData(cacheKey, function);
                }
                values = function;
            }
            else
            {
                values = DomainCache.GetData(cacheKey);
            }

            if (values != null)
            {
                // Both fresh and cached results are returned through DeepCopy, not as the cached
                // object. Callers such as IFMappingOperator write parameter Value fields on what
                // they get.
                return DeepCopy<FFMappingFunction>(values);
            }

            return null;
        }

        /// <summary>
        /// 针对函数定义生成Excel自定义函数的签名定义
        /// </summary>
        /// <param name="function">函数定义</param>
        /// <returns></returns>
        public static string ParseCurrentFunctionToCSharpDeclareString(FFMappingFunction function)
        {
            var sb = new StringBuilder();
            if (function.Parameters != null)
            {
                foreach (var parameter in function.Parameters)
                {
                    // Doubling the quotes keeps the description valid inside the verbatim string,
                    // and an empty Type becomes object. E.g. function F with parameter x, no type
                    // or prefix, and description say "hi" gives F([ExcelArgument(Description =
                    // @"say ""hi""")] object x). Trim strips only the ends.
                    sb.Append(string.Format("[ExcelArgument(Description = @\"{3}\")]{0} {1} {2}",
                        parameter.TypePrefix, string.IsNullOrEmpty(parameter.Type) ? "object" : parameter.Type, parameter.Name, parameter.Description == null ? null : parameter.Description.Replace("\"", "\"\"")
                        ).Trim());
                    sb.Append(',');
                }
            }
            return string.Format("{0}({1})", function.Name, sb.ToString().TrimEnd(','));
        }

        /// <summary>
        /// Gets the functions by category.
        /// </summary>
        /// <param name="category">The category.</param>
        /// <returns></returns>
        public IEnumerable<FFMappingFunction> GetFunctionsByCategory(string category)
        {
            var functions = this.GetFunctions();

            // A null category matches only functions whose Category is null, because Compare
            // treats two nulls as equal.
            return from function in functions
                   where string.Compare(function.Category, category, true) == 0
                   select function;
        }

        /// <summary>
        /// 新增自定义函数定义
        /// <remarks>当函数存在时会先调用RemoveFunction做删除操作</remarks>
        /// </summary>
        /// <param name="functions">函数定义集合</param>
        public void Add(IEnumerable<FFMappingFunction> functions)
        {
            // Replacing by name and category keeps one node per pair; if the input repeats a pair,
            // the later function is the one that remains.
            foreach (var function in functions)
            {
                this.RemoveFunction(function.Name, function.Category);

                this.InsertFunction(function);
            }

            // Writes once per batch, then clears the path-keyed cache; the per-function keys were
            // already cleared in RemoveFunction.
            this.Save();

            ClearCache(this.xmlFilePath);
        }

        /// <summary>
        /// Adds the specified function.
        /// </summary>
        /// <param name="function">The function.</param>
        public void Add(FFMappingFunction function)
        {
            this.Add(new FFMappingFunction[] { function });
        }

        /// <summary>
        /// Removes the specified functions.
        /// </summary>
        /// <param name="dicFunctions">Function names and their categories.</param>
        public void Remove(Dictionary<string,string> dicFunctions)
        {
            foreach (var kv in dicFunctions)
            {
                this.RemoveFunction(kv.Key, kv.Value);
            }

            this.Save();

            ClearCache(this.xmlFilePath);
        }

        #endregion


        #region Private Method

        /// <summary>
        /// 移除自定义函数定义
        /// <remarks>this.Save()></remarks>
        /// </summary>
        /// <param name="functionName">名称</param>
        /// <param name="category">函数分类</param>
        protected void RemoveFunction(string functionName, string category)
        {
            XmlNode root = xmlDocument.SelectSingleNode("FFMapping");

            foreach (XmlNode node in root.ChildNodes)
            {
                if (string.Compare(node.GetInnerText("Name"), functionName, true) == 0 &&
                    string.Compare(node.GetInnerText("Category"), category, true) == 0)
                {
                    ClearCache(functionName, category);

                    root.RemoveChild(node);

                    // Only the first match is removed, and returning at once also ends the foreach
                    // over the ChildNodes that RemoveChild just changed. A missing Name or
                    // Category child reads as an empty string.
                    return;
                }
            }
        }
        /// <summary>
        /// 插入自定义函数定义
        /// <remarks>this.Save()></remarks>
        /// </summary>
        /// <param name="function">函数定义对象</param>
        protected void InsertFunction(FFMappingFunction function)
        {
            XmlNode root = xmlDocument.SelectSingleNode("FFMapping");

            XmlElement mapping = xmlDocument.CreateElement("Function");

            // New entries go first, so file-order lookups such as GetFunction find them before
            // older ones.
            if (root.ChildNodes.Count > 0)
            {
                root.InsertBefore(mapping, root.FirstChild);
            }
            else
            {
                root.AppendChild(mapping);
            }

            // Element names and nesting follow the Schema classes, so Read can turn the node back
            // into an FFMappingFunction. The Parameters element is written even when it is empty.
            mapping.Append(xmlDocument, "Name", function.Name);

            mapping.Append(xmlDocument, "ReturnType", function.ReturnType);

            mapping.Append(xmlDocument, "Description", function.Description);

            mapping.Append(xmlDocument, "Category", function.Category);

            mapping.Append(xmlDocument, "MappingType", function.MappingType);

            var parameters = xmlDocument.CreateElement("Parameters");

            if (function.Parameters != null)
            {
                foreach (var parameter in function.Parameters)
                {
                    var parameterNode = xmlDocument.CreateElement("Parameter");

                    parameterNode.Append(xmlDocument, "Name", parameter.Name);

                    parameterNode.Append(xmlDocument, "TypePrefix", parameter.TypePrefix);

                    parameterNode.Append(xmlDocument, "Type", parameter.Type);

                    parameterNode.Append(xmlDocument, "SqlType", parameter.SqlType);

                    parameterNode.Append(xmlDocument, "Description", parameter.Description);

                    parameterNode.Append(xmlDocument, "Value", parameter.Value);

                    parameters.AppendChild(parameterNode);
                }
            }

            mapping.AppendChild(parameters);

            var targetFunction = xmlDocument.CreateElement("TargetFunction");

            targetFunction.Append(xmlDocument, "Name", function.TargetFunction.Name);

            targetFunction.Append(xmlDocument, "Description", function.TargetFunction.Description);

            targetFunction.Append(xmlDocument, "ReturnType", function.TargetFunction.ReturnType);

            var targetParameters = xmlDocument.CreateElement("TargetParameters");

            if (function.TargetFunction.TargetParameters != null)
            {
                foreach (var entry in function.TargetFunction.TargetParameters)
                {
                    var targetParameterNode = xmlDocument.CreateElement("TargetParameter");

                    targetParameterNode.Append(xmlDocument, "Name", entry.Name);

                    targetParameterNode.Append(xmlDocument, "Description", entry.Description);

                    targetParameterNode.Append(xmlDocument, "Type", entry.Type);

                    targetParameterNode.Append(xmlDocument, "Value", entry.Value);

                    targetParameterNode.Append(xmlDocument, "SubRelatedParameters", entry.SubRelatedParameters);
                    targetParameterNode.Append(xmlDocument, "MappingFileName", entry.MappingFileName);

                    targetParameters.AppendChild(targetParameterNode);
                }
            }

            targetFunction.AppendChild(targetParameters);

            mapping.AppendChild(targetFunction);
        }

        /// <summary>
        /// 保存
        /// </summary>
        protected void Save()
        {
            // The write sits outside the try, so its failure reaches the caller; only the backup
            // is guarded.
            this.xmlDocument.Save(this.xmlFilePath);
            try
            {
                // Backups are spaced more than 30 minutes apart across instances. The full path
                // gets an underscore, a yyyyMMddHHmmss stamp and the extension, e.g. FF.xml
                // becomes FF.xml_yyyyMMddHHmmss.xml. A failed copy is logged and leaves dt
                // unchanged, so the next save tries again.
                if ((DateTime.Now - dt).TotalMinutes > 30)
                {
                    File.Copy(xmlFilePath, string.Format("{0}_{1}{2}", xmlFilePath, DateTime.Now.ToString("yyyyMMddHHmmss"), Path.GetExtension(xmlFilePath)));
                    dt = DateTime.Now;
                }
            }
            catch (Exception ex)
            {
                LoggerHelper.WirteError(ex);
            }
        }

        #endregion

        #region Cache Method

        /// <summary>
        /// 移除当前函数定义的相关缓存键
        /// </summary>
        /// <param name="name">名称</param>
        /// <param name="category">函数分类</param>
        protected void ClearCache(string name, string category)
        {
            // Builds the same key as GetFunction, so name and category must be cased as in the
            // cached lookup.
            var cacheKey = string.Format(FunctionCacheKey, name, category);
            DomainCache.Clear(cacheKey);
        }

        #endregion
    }
}
