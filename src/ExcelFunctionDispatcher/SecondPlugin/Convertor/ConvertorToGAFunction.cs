/*
 * Writes a function as GA-style text name(arg,arg) from its mapping target, translating target
 * values that name a mapping file. Without a target, it writes the function's own name and raw
 * arguments.
 */
using System;
using System.Text;
using Brivovo.Renmevio.Excel.BLL.OfficeData.Schema;
using WindItemGAIndicatorMapping = Brivovo.Renmevio.Excel.BLL.OfficeData.ItemsMapping.WindItemGAIndicatorMapping;

namespace Brivovo.Renmevio.Excel.BLL.Functions.Convertor
{
    /// <summary>
    ///公式转换成GA形式
    /// </summary>
    public class ConvertorToGAFunction : ConvertorBase
    {
        #region GenerateTargetFunction

        /// <summary>
        /// 根据辅助函数对象,构建成转换后的函数形式
        /// </summary>
        /// <param name="function">辅助函数</param>
        /// <returns></returns>
        public override string GenerateTargetFunction(FFMappingFunction fullfunction)
        {
            // A null function yields null instead of text.
            if (fullfunction != null)
            {
                        StringBuilder parametersString = new StringBuilder();
                        string functionName;
                        if (fullfunction.TargetFunction != null)
                        {
                            if (fullfunction.TargetFunction.TargetParameters != null)
                            {
                                foreach (FFMappingFunctionTargetFunctionTargetParameter parameter in fullfunction.TargetFunction.TargetParameters)
                                {
                                    // With a mapping file set, the value is translated through
                                    // WindItemGAIndicatorMapping before it is written.
                                    if (!string.IsNullOrEmpty(parameter.MappingFileName))   // 通过配置文件获取输入输出参数
                                    {
                                        parametersString.Append(WindItemGAIndicatorMapping.ReturnIndicator(parameter.Value, parameter.MappingFileName));
                                    }
                                    else
                                    {
                                        // Range-based parameters write Value here, the
                                        // comma-joined argument values, where the C# converter
                                        // writes Name.
                                        parametersString.Append(parameter.Value);
                                    }
                                    parametersString.Append(',');
                                }
                            }
                            functionName = fullfunction.TargetFunction.Name;
                        }
                        else
                        {
                            if (fullfunction.Parameters != null)
                            {
                                foreach (FFMappingFunctionParameter parameter in fullfunction.Parameters)
                                {
                                    parametersString.Append(parameter.Name);
                                    parametersString.Append(',');
                                }
                            }
                            functionName = fullfunction.Name;
                        }
                        // As in the C# converter, all trailing commas are stripped, so empty
                        // trailing values disappear.
                        return string.Format("{0}({1})", functionName, parametersString.ToString().TrimEnd(','));
            }
            else
            {
                return null;
            }
        }
        #endregion
    }

}
