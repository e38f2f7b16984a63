using System.Collections.Generic;

namespace Brivovo.DataTool.Entity.FunctionLib
{
    /// <summary>
    /// 金融函数
    /// </summary>
    public class PAD_FinaFunction
    {
        public long Id { get; set; }

        public string FuncName { get; set; }

        public string FuncDesc { get; set; }

        /// <summary>
        /// 参数 JSON：[输入参数, 输出参数]，各为 FuncParameterJson
        /// </summary>
        public string FuncPara { get; set; }

        public int CategoryCode { get; set; }
    }

    /// <summary>
    /// 一组金融函数参数
    /// </summary>
    public class FuncParameterJson
    {
        public List<FuncParameter> ParameterValue { get; set; }
    }

    /// <summary>
    /// 金融函数参数
    /// </summary>
    public class FuncParameter
    {
        public string ParamEngName { get; set; }
    }
}
