/*
 * Resolves spreadsheet indicator functions to values. GetValue picks the macro or the ordinary
 * path by function name. Each path loads the function mapping, checks the argument count and reads
 * the indicator row's JSON parameter configs. It builds SQL and filter parameter lists in config
 * order, joins their values into a key for DataSource, and converts the result to the function's
 * return type. GetFinalValue instead queries a base or extended source and takes one field from
 * the first matching row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Brivovo.Renmevio.Office.Core.Utils;
using Brivovo.Renmevio.Office.Data;
using Brivovo.Renmevio.Office.App.Base;
using Brivovo.Renmevio.Excel.BLL.OfficeData.Schema;
using Brivovo.Renmevio.Tools.IndexManager.Domain;
using Brivovo.Renmevio.Core.Utils;
using Brivovo.Renmevio.Office.Core.Consts;
using Brivovo.Renmevio.Office.Data.Entity;
using System.Data;
using Brivovo.Renmevio.Excel.BLL.Functions.Parser;

namespace Brivovo.Renmevio.Excel.BLL.Functions
{
    public sealed class GTCBase
    {
        #region IndicatorValue
        /// <summary>
        /// 获取指标值
        /// </summary>
        /// <returns></returns>
        static object GetIndicatorValue(string functionName, object[] parameters)
        {
            // Unknown function names in the Indictor category give null.
            FFMappingFunction function = FFMappingOperator.BrivovoInstance.GetFunction(functionName, Category.Indictor.ToString());
            if (function == null) return null;

            // The SqlType of the last configured parameter decides whether the caller may leave
            // that parameter out.
            string sqltype = function.Parameters[function.Parameters.Length - 1].SqlType;

           
                // && binds tighter than ||. The value is fetched when the last parameter is
                // untyped ("" or "0") and exactly it was left out, or when the counts match, or
                // when fewer than two arguments came in. Otherwise null is returned.
                if ((string.IsNullOrEmpty(sqltype) || sqltype == "0")
                        && parameters.Length == function.Parameters.Length - 1
                        || (function.Parameters.Length == parameters.Length) || parameters.Length < 2)
                {
                    // Argument 1 is the indicator serial number and argument 0 the security text.
                    var indicatorsn = parameters[1].ToString();
                    // Stays empty when the row or security code is not found, so FixValue converts
                    // an empty string.
                    Object result = string.Empty;
                    DataRow dr = Indicator.Get(indicatorsn);
                    if (dr != null)
                    {
                        string secucode = KeyboardElves.GetSecucode(parameters[0].ToString());
                        // Writes into the caller's array, so the parameters built below carry the
                        // resolved code rather than the typed text.
                        parameters[0] = secucode;
                        if (!string.IsNullOrEmpty(secucode))
                        {
                            string paraString = DataSource.GetValueByColumnName(dr, "SQLPARAMETER");
                            string filterparaString = DataSource.GetValueByColumnName(dr, "INDICATORPARAMETER");
                            string indicatorcode = DataSource.GetValueByColumnName(dr, "INDICATORCODE");
                            // Both columns hold JSON lists of ParameterObj naming the SQL and
                            // filter variables this indicator needs, each with a Type.
                            List<ParameterObj> parameterObjs = JSONHelper.DeserializeObject<List<ParameterObj>>(paraString);
                            List<ParameterObj> filterparameterObjs = JSONHelper.DeserializeObject<List<ParameterObj>>(filterparaString);
                            IList<DQParameter> sqlObjs = BuildDicSqlParameters(function, parameters, parameterObjs, filterparameterObjs);
                            IList<DQParameter> filterObjs = BuildDicIndicatorParameters(function, parameters, parameterObjs, filterparameterObjs);
                            // The key is the indicator code followed by the values in config
                            // order.
                            string key = BuildIndicatorKey(indicatorcode, sqlObjs, filterObjs);
                            // 处理指标数据
                            result = DataSource.GetIndicatorData(key);
                        }
                    }

                    // 转换为相应类型
                    return OfficeSettingsOperator.DefaultInstance.FixValue(function.ReturnType, result ?? string.Empty);

                }

            return null;




        }

        /// <summary>
        /// 获取宏指标值
        /// </summary>
        /// <returns></returns>
        static object GetMacroIndicatorValue(string functionName, object[] parameters)
        {
            // Same flow as GetIndicatorValue, with four differences. The serial number is argument
            // 0 and the row comes from the macro indicator lookup. No security code is resolved,
            // and the key carries the macro prefix.
            FFMappingFunction function = FFMappingOperator.BrivovoInstance.GetFunction(functionName, Category.Indictor.ToString());
            if (function == null) return null;
            string sqltype = function.Parameters[function.Parameters.Length - 1].SqlType;
          
                if ((string.IsNullOrEmpty(sqltype) || sqltype == "0")
                         && parameters.Length == function.Parameters.Length - 1
                         || (function.Parameters.Length == parameters.Length) || parameters.Length < 2)
                {
                    var indicatorsn = parameters[0].ToString();
                    Object result = string.Empty;
                    DataRow dr = Indicator.GetMacroIndicator(indicatorsn);
                    if (dr != null)
                    {
                        string paraString = DataSource.GetValueByColumnName(dr, "SQLPARAMETER");
                        string filterparaString = DataSource.GetValueByColumnName(dr, "INDICATORPARAMETER");
                        string indicatorcode = DataSource.GetValueByColumnName(dr, "INDICATORCODE");
                        List<ParameterObj> parameterObjs = JSONHelper.DeserializeObject<List<ParameterObj>>(paraString);
                        List<ParameterObj> filterparameterObjs = JSONHelper.DeserializeObject<List<ParameterObj>>(filterparaString);
                        IList<DQParameter> sqlObjs = BuildDicSqlParameters(function, parameters, parameterObjs, filterparameterObjs);
                        IList<DQParameter> filterObjs = BuildDicIndicatorParameters(function, parameters, parameterObjs, filterparameterObjs);
                        string key = BuildMacroIndicatorKey(indicatorcode, sqlObjs, filterObjs);
                        // 处理指标数据
                        result = DataSource.GetIndicatorData(key);
                    }

                    // 转换为相应类型
                    return OfficeSettingsOperator.DefaultInstance.FixValue(function.ReturnType, result ?? string.Empty);
                }


            return null;
        }

        /// <summary>
        /// 取值入口方法
        /// </summary>
        /// <param name="functionName">函数名</param>
        /// <param name="parameters">函数参数</param>
        /// <returns></returns>
        /// 
        public static object GetValue(string functionName, params object[] parameters)
        {
            try
            {
                // Names listed in ConstFunction.MacroTypeFunctions take the macro path; all others
                // are ordinary indicators.
                if (GlobalConst.ExistIn(functionName, ConstFunction.MacroTypeFunctions, true))
                {
                    return GetMacroIndicatorValue(functionName, parameters);
                }
                else
                {
                    return GetIndicatorValue(functionName, parameters);
                }
            }
            catch (Exception ex)
            {
                // Any exception in either path, including a missing argument index, is logged and
                // returned as null.
                LoggerHelper.WirteError(ex);
                return null;
            }

        }

        /// <summary>
        /// 取值的方法重载,直接传入公式
        /// </summary>
        /// <param name="formula"></param>
        /// <returns></returns>
        public static object GetValue(string formula)
        {
            // Uses the Excel-style parser. Trim removes leading and trailing double quotes, so a
            // literal "\"ABC\"" reaches GetValue as ABC.
            FFMappingFunction ffmf = Singleton<ParserFactory>.Instance.Create(Office.Core.Utils.Excel.FunctionType.Excel.ToString()).Parse(formula, Category.Indictor.ToString());
            List<object> parameters = new List<object>();
            foreach (FFMappingFunctionParameter ffmfp in ffmf.Parameters)
            {
                parameters.Add(ffmfp.Value.Trim('\"'));
            }
            return GTCBase.GetValue(ffmf.Name, parameters.ToArray());
        }

        #endregion

        #region FinalValue

        /// <summary>
        /// 通过函数获取数据
        /// </summary>
        /// <param name="securityString"></param>
        /// <returns></returns>
        static object GetFinalValue(string functionName, DataSourceType dataSourceType, string securityString, string date, object[] parameters)
        {
                    // Same mapping lookup and argument-count check as GetIndicatorValue; the
                    // security text and date arrive as separate arguments.
                    FFMappingFunction function = FFMappingOperator.BrivovoInstance.GetFunction(functionName, Category.Indictor.ToString());
                    if (function == null) return null;
                    string sqltype = function.Parameters[function.Parameters.Length - 1].SqlType;

                    // 优先解析为指标代码 
                    if ((string.IsNullOrEmpty(sqltype) || sqltype == "0")
                        && parameters.Length == function.Parameters.Length - 1
                        || (function.Parameters.Length == parameters.Length) || parameters.Length < 2)
                    {

                        #region 解析为指标代码
                        var indicatorsn = parameters[1].ToString();
                        Object result = string.Empty;
                        DataRow dr = Indicator.Get(indicatorsn);
                        if (dr != null)
                        {
                            string paraString = null;
                            string param = null;
                            Dictionary<string, string> parafilter = new Dictionary<string, string>();
                            // Unlike GetIndicatorValue, the resolved code is not written into
                            // parameters; it is used only in the Base filter.
                            string secucode = KeyboardElves.GetSecucode(securityString);
                            if (!string.IsNullOrEmpty(secucode))
                            {
                                // Extend reads the extended source and its SQL config and keeps
                                // rows whose ENDDATE equals date. An indicator with no extended
                                // source falls back to Base.
                                if (dataSourceType == DataSourceType.Extend)
                                {
                                    // 拓展表信息 start
                                    paraString = DataSource.GetValueByColumnName(dr, "EXTENDSOURCE");
                                    param = DataSource.GetValueByColumnName(dr, "EXSQLPARA");
                                    parafilter = new Dictionary<string, string>() { { "ENDDATE", date } };
                                    // 拓展表信息 end

                                    // 如果拓展表为空则获取基本数据
                                    if (string.IsNullOrEmpty(paraString))
                                        dataSourceType = DataSourceType.Base;
                                }
                                // Base reads the data source name and SQL config and keeps rows
                                // whose SECUCODE matches.
                                if (dataSourceType == DataSourceType.Base)
                                    {
                                        paraString = DataSource.GetValueByColumnName(dr, "DATASOURCEENGNAME");
                                        param = DataSource.GetValueByColumnName(dr, "SQLPARAMETER");
                                        parafilter = new Dictionary<string, string>() { { "SECUCODE", secucode } };
                                    }



                                    string fieldName = DataSource.GetValueByColumnName(dr, "FIELDNAME");
                                    List<ParameterObj> parameterObjs = JSONHelper.DeserializeObject<List<ParameterObj>>(param);

                                    // Only SQL parameters are built here, with no filter config,
                                    // from the arguments as passed.
                                    IList<DQParameter> sqlObjs = BuildDicSqlParameters(function, parameters, parameterObjs, null);

                                    // Takes the first row matching every filter entry and reads
                                    // the FIELDNAME column as a default-formatted object. No match
                                    // leaves result empty.
                                    IList<Hashtable> dqValues = DataSource.GetList(paraString, sqlObjs, null, true);
                                    Hashtable dr1 = DataSource.GetFirstRowByCondition(dqValues, parafilter);
                                    if (dr1 != null)
                                    {
                                            result = DataSource.GetOriginalValueByColumnName(dr1, fieldName).DefaultFormatToObject();
                                    }
                                }
                            }

                            // When the row or security code is missing, this converts the empty
                            // string.
                            return OfficeSettingsOperator.DefaultInstance.FixValue(function.ReturnType, result ?? string.Empty);
                        #endregion

                    }

            return null;
        }
        #endregion

        #region BuildKey and SqlParameter

        /// <summary>
        /// 构建指标取值KEY
        /// </summary>
        /// <param name="indicatorcode">指标代码</param>
        /// <param name="sqlObjs">SQL参数列表</param>
        /// <param name="filterObjs">过滤参数列表</param>
        /// <returns></returns>
        static string BuildIndicatorKey(string indicatorcode, IList<DQParameter> sqlObjs, IList<DQParameter> filterObjs)
        {
            // Builds "code,sql1,...,filter1,...": every SQL value is followed by a comma and the
            // filter values are comma-joined. Code IC with SQL [A,B] and filter [C] gives
            // "IC,A,B,C". With no filters it gives "IC,A,B,", and with neither list "IC,".
            StringBuilder builder = new StringBuilder();
            if (sqlObjs != null)
            {
                for (int index = 0; index < sqlObjs.Count; index++)
                {
                    DQParameter parameter = sqlObjs[index];
                    builder.Append(parameter.Value);
                    builder.Append(",");
                }
            }

            if (filterObjs != null)
            {
                for (int index = 0; index < filterObjs.Count; index++)
                {
                    DQParameter parameter = filterObjs[index];
                    builder.Append(parameter.Value);
                    builder.Append(index == filterObjs.Count - 1 ? "" : ",");
                }
            }

            return string.Format("{0},{1}", indicatorcode, builder);
        }

        /// <summary>
        /// 构建指标取值KEY
        /// </summary>
        /// <param name="indicatorcode">指标代码</param>
        /// <param name="sqlObjs">SQL参数列表</param>
        /// <param name="filterObjs">过滤参数列表</param>
        /// <returns></returns>
        static string BuildMacroIndicatorKey(string indicatorcode, IList<DQParameter> sqlObjs, IList<DQParameter> filterObjs)
        {
            // The key is prefix plus code, then the code again, then the values laid out as in
            // BuildIndicatorKey.
            string indicatorkeyPrefix = Office.Core.Consts.Const.Macro_IndicatorCodePrefix + indicatorcode;
            StringBuilder builder = new StringBuilder();
            if (sqlObjs != null)
            {
                for (int index = 0; index < sqlObjs.Count; index++)
                {
                    DQParameter parameter = sqlObjs[index];
                    builder.Append(parameter.Value);
                    builder.Append(",");
                }
            }

            if (filterObjs != null)
            {
                for (int index = 0; index < filterObjs.Count; index++)
                {
                    DQParameter parameter = filterObjs[index];
                    builder.Append(parameter.Value);
                    builder.Append(index == filterObjs.Count - 1 ? "" : ",");
                }
            }

            return string.Format("{0},{1},{2}", indicatorkeyPrefix, indicatorcode, builder);
        }

        /// <summary>
        /// 构建基本表的SQl参数对象
        /// </summary>
        /// <param name="function">函数对象</param>
        /// <param name="parameters">实际值参数</param>
        /// <param name="parameterObjs">需要的SQL参数</param>
        /// <param name="filterparameterObjs">过滤参数</param>
        /// <returns></returns>
        static IList<DQParameter> BuildDicSqlParameters(FFMappingFunction function, IList<object> parameters,
            IList<ParameterObj> parameterObjs, IList<ParameterObj> filterparameterObjs)
        {
            // Null when the indicator has no SQL config.
            if (parameterObjs != null)
            {
                IList<DQParameter> sqlObjs = null;
                // Pairs each function parameter definition with the caller's argument at the same
                // index. Missing or null arguments are skipped, as are definitions that map to no
                // config name. Untyped definitions all resolve to the same name, so ReSort keeps
                // only the first of them.
                for (int index = 0; index < function.Parameters.Length; index++)
                {
                    sqlObjs = sqlObjs ?? new List<DQParameter>();
                    string parameterName = GetParameterNameByType(parameterObjs, filterparameterObjs, function.Parameters[index].SqlType, function.Parameters, false);
                    if (!string.IsNullOrEmpty(parameterName) && index < parameters.Count && parameters[index] != null)
                    {
                        sqlObjs.Add(new DQParameter() { FieldName = parameterName, Value = parameters[index].ToString() });
                    }
                }

                // The SQL values follow the order of parameterObjs, not the function's parameters.
                return ReSort(sqlObjs, parameterObjs);

            }

            return null;
        }

        /// <summary>
        /// 构建附表的SQl参数对象
        /// </summary>
        /// <param name="function">函数对象</param>
        /// <param name="parameters">实际值参数</param>
        /// <param name="parameterObjs">需要的SQL参数</param>
        /// <param name="filterparameterObjs">过滤参数</param>
        /// <returns></returns>
        static IList<DQParameter> BuildDicIndicatorParameters(FFMappingFunction function, IList<object> parameters,
            IList<ParameterObj> parameterObjs, IList<ParameterObj> filterparameterObjs)
        {
            // Same pairing as BuildDicSqlParameters, but names come from the filter config and the
            // result follows its order. Null when there is no filter config.
            if (filterparameterObjs != null)
            {
                IList<DQParameter> filterObjs = null;
                for (int index = 0; index < function.Parameters.Length; index++)
                {
                    filterObjs = filterObjs ?? new List<DQParameter>();
                    string parameterName = GetParameterNameByType(parameterObjs, filterparameterObjs, function.Parameters[index].SqlType, function.Parameters, true);
                    if (!string.IsNullOrEmpty(parameterName) && index < parameters.Count && parameters[index] != null)
                    {
                        filterObjs.Add(new DQParameter() { FieldName = parameterName, Value = parameters[index].ToString() });
                    }
                }

                return ReSort(filterObjs, filterparameterObjs);

            }

            return null;
        }


        /// <summary>
        /// 排序Sql变量
        /// </summary>
        /// <param name="oridqParameters">未排序变量</param>
        /// <param name="parameterObjs">配置变理</param>
        /// <returns></returns>
        static IList<DQParameter> ReSort(IList<DQParameter> oridqParameters, IList<ParameterObj> parameterObjs)
        {
            // For each config name, takes the first entry whose FieldName matches it
            // case-insensitively. Entries with no config name are dropped, and config names with
            // no entry are skipped. Config [CODE, RPT] with entries [RPT=x, CODE=y] gives [CODE=y,
            // RPT=x].
            IList<DQParameter> dqParameters = new List<DQParameter>();
            foreach (ParameterObj config in parameterObjs)
            {
                foreach (DQParameter ver in oridqParameters)
                {
                    if (string.Compare(config.Name, ver.FieldName, true) == 0)
                    {
                        dqParameters.Add(ver);
                        break;
                    }
                }
            }
            return dqParameters;
        }


        /// <summary>
        /// 通过参数类型,获得指标中参数的报表变量名
        /// </summary>
        /// <param name="parameterObjs">取值解析串</param>
        /// <param name="filterparameterObjs">解析过滤串</param>
        /// <param name="type">对应function参数类型</param>
        /// <param name="parameters">function参数值</param>
        /// <param name="isIndicator">是否为指标sqlfilterparameter</param>
        /// <returns></returns>
        static string GetParameterNameByType(IEnumerable<ParameterObj> parameterObjs, IEnumerable<ParameterObj> filterparameterObjs, string type,
            FFMappingFunctionParameter[] parameters, bool isIndicator)
        {
            IEnumerable<ParameterObj> objs;
            if (isIndicator)
                objs = filterparameterObjs;
            else
                objs = parameterObjs;
            // The list chosen by isIndicator must be non-null, or the result is null.
            if (objs != null)
            {
                // A typed definition takes the name of the first entry in the chosen list with the
                // same Type, compared case-insensitively. No match gives null.
                if (!string.IsNullOrEmpty(type) && type != "0")
                {
                    foreach (ParameterObj obj in objs)
                    {
                        if (string.Compare(type, obj.Type, true) == 0)
                        {

                            return obj.Name;
                        }
                    }
                }
                else
                {
                    // An untyped definition takes the first entry whose Type no function parameter
                    // claims, searching the SQL list before the filter list, whatever isIndicator
                    // says. With parameter types [1, 0] and configs [CODE:1, RPT:2], CODE is
                    // claimed by type 1, so the result is RPT.
                    List<ParameterObj> objs2 = new List<ParameterObj>();
                    objs2.AddRange(parameterObjs ?? new ParameterObj[0]);
                    objs2.AddRange(filterparameterObjs ?? new ParameterObj[0]);
                    foreach (ParameterObj obj in objs2)
                    {
                        bool exists = false;
                        foreach (FFMappingFunctionParameter ffmappingp in parameters)
                        {
                            if (string.Compare(ffmappingp.SqlType, obj.Type, true) == 0)
                            {
                                exists = true;
                                break;
                            }
                        }
                        if (!exists)
                        {
                            return obj.Name;
                        }
                    }
                }
            }

            return null;
        }
        #endregion
    }

}
