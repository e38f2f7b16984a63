/*
 * Maps indicator codes to function definitions through an XML file whose IFMapping root holds
 * Indicator elements with Code, FunctionName and FunctionCategory attributes.
 * GetFunctionByIndicator looks a code up here and fetches the named function from the Brivovo
 * function mapping. When no mapping exists, it picks a function by the indicator's parameter
 * SqlTypes and records the pairing, so later calls take the direct path. Edits change the
 * in-memory document, call Save, and then clear the path and per-code cache entries.
 */
namespace Brivovo.Renmevio.Excel.BLL.OfficeData
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using Schema;
    using Brivovo.Renmevio.Office.Core.Consts;
    using Brivovo.Renmevio.Office.Core.Utils;
    using Brivovo.Renmevio.Office.Core.Utils.Excel;
    using Brivovo.Renmevio.Office.App.Base;
    using Brivovo.Renmevio.Excel.BLL;
    using Brivovo.Renmevio.Excel.BLL.Functions.Convertor;
    using Brivovo.Renmevio.Tools.IndexManager.Domain;

    /// <summary>
    /// 指标映射操作类
    /// </summary>
    public class IFMappingOperator : OperatorBase
    {
        #region Constructor

        /// <summary>
        /// Cache key for GetIndicator and ClearItemCache: a fixed prefix, a hyphen and the code as
        /// passed, so codes that differ only in case get separate entries.
        /// </summary>
        private const string IndicatorCacheKey = "5C5229CE-D67B-480A-8A48-B0288257FC57-{0}";

        protected string xmlFilePath;

        private static IFMappingOperator _DefaultInstance;

        protected XmlDocument xmlDocument = new XmlDocument();

        /// <summary>
        /// 初始化类IFMappingOperator的<see cref="IFMappingOperator"/>。
        /// </summary>
        /// <param name="filePath">The file path.</param>
        internal IFMappingOperator(string filePath)
        {
            this.xmlDocument.Load(filePath);
            this.xmlFilePath = filePath;
        }
        #endregion

        #region Property

        /// <summary>
        /// Gets the default instance.
        /// </summary>
        /// <value>The default instance.</value>
        public static IFMappingOperator DefaultInstance
        {
            get
            {
                // Built on first access and kept until Save sets the field to null; the next
                // access then reloads the file.
                _DefaultInstance = _DefaultInstance ?? Instance(RuntimeHelper.MapRootPath(ConstPath.IFmappingXmlPath));
                return _DefaultInstance;
            }
        }

        #endregion

        #region Static & Operation Method

        /// <summary>
        /// Instances the specified file path.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns></returns>
        protected static IFMappingOperator Instance(string filePath)
        {
            return new IFMappingOperator(filePath);
        }

        /// <summary>
        /// Gets the indicator.
        /// </summary>
        /// <param name="ind">The ind.</param>
        /// <returns></returns>
        public FFMappingFunction GetFunctionByIndicator(SysIndexObj ind)
        {
            FFMappingFunction function;
            var indicator = GetIndicator(ind.IndicatorCode);
            if (indicator != null)
            {
                // A stored mapping is used as is: if the function it names is not found, the
                // result is null and no SqlType matching is tried.
                function = FFMappingOperator.BrivovoInstance.GetFunction(indicator.FunctionName, indicator.FunctionCategory);
            }
            else
            {
                //定义HashTable类型参数组 Key参数SqlType  Value参数是否数据源参数
                Hashtable sqlFilterHashTable = new Hashtable();
                if (ind.MergeParamterList != null)
                {
                    foreach (IndexParamMap paramter in ind.MergeParamterList)
                    {
                        // Keys are parameter types; values are 1 for data-source parameters and 0
                        // otherwise. Hashtable.Add throws if two merged parameters share a type or
                        // one already has the data-source type added next. That added key counts
                        // too, so two merged parameters give three entries.
                        sqlFilterHashTable.Add(paramter.Type, paramter.IsDatasourceParam ? 1 : 0);
                    }
                }
                //数据源参数不能作为动态函数参数
                sqlFilterHashTable.Add(Convert.ToInt32(ParameterEnumerate.DataSourceParamCategoryExtension.BusSys_DataSourcePara).ToString(), 1);
                //只返回满足if条件的第一个FFMapping函数
                function = FFMappingOperator.BrivovoInstance.GetFunctionByParameterSqlTypes(sqlFilterHashTable);
                // Saves the pairing to the indicator file, so the next call for this code finds it
                // through GetIndicator.
                if (function != null)
                {
                    Add(new IFMappingIndicator[] 
                    { 
                        new IFMappingIndicator(){ Code = ind.IndicatorCode, FunctionCategory = function.Category, FunctionName = function.Name },
                    });
                }
            }
            return function;
        }

        /// <summary>
        /// Gets the indicator.
        /// </summary>
        /// <param name="ind">The ind.</param>
        /// <param name="paramsValue">The params value.</param>
        /// <returns></returns>
        public FFMappingFunction GetFunctionByIndicator(SysIndexObj ind, IList<KeyValuePair<string, string>> paramsValue)
        {
            FFMappingFunction function = GetFunctionByIndicator(ind);

            if (function == null)
            {
                return null;
            }
            //目标函数的参数个数不能少于传入的参数个数
            if (function.TargetFunction.TargetParameters.Length < paramsValue.Count)
            {
                return null;
            }
            // A parameter with an empty or 0 SqlType gets the value from
            // GetVolatileParameterValue. Any other parameter gets the first entry whose key equals
            // its SqlType, ignoring case. A parameter with no matching entry keeps the Value it
            // had.
            for (int i = 0; i < function.Parameters.Length; i++)
            {
                if (string.IsNullOrEmpty(function.Parameters[i].SqlType) || function.Parameters[i].SqlType == "0")
                {
                    function.Parameters[i].Value = GetVolatileParameterValue(function.Parameters, paramsValue);
                }
                else
                {
                    // Where is enumerated within this iteration, so the lambda sees the current i,
                    // and break keeps only the first matching entry.
                    foreach (var entry in paramsValue.Where(entry => string.Compare(entry.Key, function.Parameters[i].SqlType, true) == 0))
                    {
                        function.Parameters[i].Value = entry.Value;
                        break;
                    }
                }
            }

            // The filled-in definition goes to the converter created for Language.GAFunction, and
            // its result is what this overload returns.
            return Singleton<ConvertorFactory>.Instance.Create(Language.GAFunction.ToString()).BuildFullFunction(function);
        }

        /// <summary>
        /// Returns the value of the first pair whose key matches no parameter SqlType (ignoring
        /// case), or an empty string if every key matches. E.g. with SqlTypes 5 and 0 and pairs (5,
        /// a) and (9, b), key 9 is the first with no match, so b is returned. Every empty or 0
        /// parameter gets that same value.
        /// </summary>
        private string GetVolatileParameterValue(FFMappingFunctionParameter[] fFMappingFunctionParameter, IList<KeyValuePair<string, string>> paramsValue)
        {
            for (int i = 0; i < paramsValue.Count; i++)
            {
                bool blExsit = true;
                foreach (var functionParameter in fFMappingFunctionParameter)
                {
                    if (string.Compare(functionParameter.SqlType, paramsValue[i].Key, true) == 0)
                    {
                        blExsit = false;
                        break;
                    }
                }
                if (blExsit)
                {
                    return paramsValue[i].Value;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets the indicators.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<IFMappingIndicator> GetIndicators()
        {
            // Items is null when the root has no Indicator elements, so an empty array is returned
            // instead.
            return this.Read<IFMapping>(this.xmlFilePath).Items ?? new IFMappingIndicator[0];
        }

        /// <summary>
        /// Gets the indicator.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <returns></returns>
        public IFMappingIndicator GetIndicator(string code)
        {
            var cacheKey = string.Format(IndicatorCacheKey, code);
            // Only found codes are cached, so an unknown code reads the file on every call. An
            // empty code returns null before any read.
            if (!DomainCache.Contains(cacheKey))
            {
                if (string.IsNullOrEmpty(code))
                {
                    return null;
                }

                var indicators = this.GetIndicators();

                var indicator = indicators.FirstOrDefault(ind => string.Compare(ind.Code, code, true) == 0);
                if (indicator != null)
                {
                    DomainCache.SetData(cacheKey, indicator);
                }

                return indicator;
            }

            // No DeepCopy is made here, unlike FFMappingOperator.GetFunction; the cached entry is
            // returned cast to IFMappingIndicator.
            return DomainCache.GetData(cacheKey) as IFMappingIndicator;
        }

        /// <summary>
        /// Adds the specified indicators.
        /// </summary>
        /// <param name="indicators">The indicators.</param>
        public void Add(IEnumerable<IFMappingIndicator> indicators)
        {
            foreach (IFMappingIndicator indicator in indicators)
            {
                // Removing by code before inserting keeps one node per code; if the input repeats
                // a code, the later indicator remains.
                this.RemoveIndicator(indicator.Code);

                this.InsertIndicator(indicator);
            }

            this.Save();

            ClearCache(this.xmlFilePath);
        }

        /// <summary>
        /// Removes the specified indicator codes.
        /// </summary>
        /// <param name="indicatorCodes">The indicator codes.</param>
        public void Remove(List<string> indicatorCodes)
        {
            foreach (string indicatorCode in indicatorCodes)
            {
                this.RemoveIndicator(indicatorCode);
            }

            this.Save();

            ClearCache(this.xmlFilePath);
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Removes the indicator.
        /// <remarks>this.Save()></remarks>
        /// </summary>
        /// <param name="code">The code.</param>
        protected void RemoveIndicator(string code)
        {
            XmlNode root = xmlDocument.SelectSingleNode("IFMapping");

            foreach (XmlNode oldNode in root.ChildNodes)
            {
                // Every child of the root must carry a Code attribute, since its value is read
                // without a check. Matching ignores case, only the first match is removed, and the
                // return also ends the loop over the changed ChildNodes.
                if (string.Compare(oldNode.Attributes["Code"].Value, code, true) == 0)
                {
                    ClearItemCache(code);
                    root.RemoveChild(oldNode);

                    return;
                }
            }
        }

        /// <summary>
        /// Inserts the indicator.
        /// <remarks>this.Save()></remarks>
        /// </summary>
        /// <param name="indicator">The indicator.</param>
        protected void InsertIndicator(IFMappingIndicator indicator)
        {
            XmlNode root = xmlDocument.SelectSingleNode("IFMapping");

            XmlElement mapping = xmlDocument.CreateElement("Indicator");

            mapping.SetAttribute("Code", indicator.Code);

            mapping.SetAttribute("FunctionName", indicator.FunctionName);

            mapping.SetAttribute("FunctionCategory", indicator.FunctionCategory);

            if (root.ChildNodes.Count > 0)
            {
                root.InsertBefore(mapping, root.FirstChild);
            }
            else
            {
                root.AppendChild(mapping);
            }
        }
        /// <summary>
        /// 保存
        /// </summary>
        protected void Save()
        {
            // Any failure to write is caught and ignored, so Add and Remove return normally and
            // still clear the caches even when the file was not updated. DefaultInstance is reset
            // only on success.
            try
            {
                this.xmlDocument.Save(this.xmlFilePath);
                _DefaultInstance = null;
            }
            catch { }
        }
        #endregion

        #region Cache Method

        /// <summary>
        /// Clears the item cache.
        /// </summary>
        /// <param name="code">The code.</param>
        protected void ClearItemCache(string code)
        {
            // Same key format as GetIndicator, so the code must be cased as in the cached lookup.
            var cacheKey = string.Format(IndicatorCacheKey, code);
            DomainCache.Clear(cacheKey);
        }

        #endregion
    }
}
