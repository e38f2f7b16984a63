/*
 * Generates the source of a user-defined-function add-in and a batch script that packs it. Two
 * template files are read once and kept. BuildFunctions fills one copy of the function template
 * per function from the category mapping, and BuildFinancalFunctions does the same from
 * FunctionsData. BuildClass joins both into the class template, writes the result, and writes a
 * .bat next to it. It returns the script path for ExecuteBat, which starts the script and returns
 * without waiting.
 */
using Brivovo.Renmevio.Excel.BLL.Functions.Convertor;
using Brivovo.Renmevio.Excel.BLL.OfficeData.Schema;
using Brivovo.Renmevio.Office.App.Base;
using Brivovo.Renmevio.Office.Core.Consts;
using Brivovo.Renmevio.Office.Core.Utils;
using Brivovo.Renmevio.Office.Data;
using Brivovo.DataTool.Entity.FunctionLib;
using Brivovo.Renmevio.Core.Utils;
using System.IO;
using System.Text;
using System;
using System.Collections.Generic;

namespace Brivovo.Renmevio.Excel.BLL.OfficeData.Template
{
    public static class TemplateParser
    {
        #region Properties

        private static string _FunctionTemplateContent;
        private static string _XllTemplateContent;

        /// <summary>
        /// 获取公式模板的载荷。
        /// </summary>
        private static string FunctionTemplateContent
        {
            get
            {
                // An empty template file is read again on every access, because an empty cached
                // value looks the same as no cached value.
                if (string.IsNullOrEmpty(_FunctionTemplateContent))
                {
                    _FunctionTemplateContent = File.ReadAllText(RuntimeHelper.MapRootPath(ConstPath.FunctiontemplateTplPath));
                }
                return _FunctionTemplateContent;
            }
        }

        /// <summary>
        /// 获取类模板的载荷。
        /// </summary>
        private static string XllTemplateContent
        {
            get
            {
                if (string.IsNullOrEmpty(_XllTemplateContent))
                {
                    _XllTemplateContent = File.ReadAllText(RuntimeHelper.MapRootPath(ConstPath.XlltemplateTplPath));
                }
                return _XllTemplateContent;
            }
        }

        #endregion

        #region Builders

        /// <summary>
        /// 构建函数定义字符串。
        /// </summary>
        /// <returns></returns>
        private static string BuildFunctions(string category)
        {
            var template = FunctionTemplateContent;
            var sb = new StringBuilder();

            // Each function gives one copy of the template with four labels replaced: its C#
            // declaration, category, description, and the script from the C# converter.
            var functions = FFMappingOperator.GetInstance(category).GetFunctionsByCategory(category);
            foreach (var function in functions)
            {
                var current = new StringBuilder(template);

                var converter = Singleton<ConvertorFactory>.Instance.Create(Brivovo.Renmevio.Office.Core.Utils.Excel.Language.CSharp.ToString());
                var functionScript = converter.GenerateTargetFunction(function);
                var functionCSharp = FFMappingOperator.ParseCurrentFunctionToCSharpDeclareString(function);

                current = current.Replace(ConstTemplateLabel.FunctiontemplateFunctionnameandparameters, functionCSharp);
                current = current.Replace(ConstTemplateLabel.FunctiontemplateCategory, function.Category);
                current = current.Replace(ConstTemplateLabel.FunctiontemplateDescription, function.Description);
                current = current.Replace(ConstTemplateLabel.FunctiontemplateFunctionscript, functionScript);

                // 添加当前指标到结果集。
                sb.Append(current);
            }
            return sb.ToString();
        }


        private static string BuildFinancalFunctions()
        {
            var template = FunctionTemplateContent;
            var sb = new StringBuilder();
            var functions =FunctionsData.GetList();
            if (functions != null)
            {
                foreach (var function in functions)
                {
                    try
                    {
                        // FuncPara is a JSON list whose first entry holds the input parameters and
                        // whose second holds the outputs. Bad JSON, a null list or fewer than two
                        // entries throws, and the catch logs the error and skips only that
                        // function.
                        List<FuncParameterJson> model = JSONHelper.DeserializeObject<List<FuncParameterJson>>(function.FuncPara);
                        List<FuncParameter> inputList = model[0].ParameterValue;
                        List<FuncParameter> outputList = model[1].ParameterValue;
                        var current = new StringBuilder(template);
                        string parameter = "";
                        string parameterValue = "";
                        foreach (var p in inputList)
                        {
                            // Outputs follow inputs in both strings. Example: function F with
                            // inputs a and class and output r gives the declaration "F(object
                            // a,object @class,object r)" and the call "F(a,@class,r)". Trim drops
                            // the trailing comma, and no parameters give "F()".
                            parameter += "object " + FixParameterName(p.ParamEngName) + ",";
                        }
                        foreach (var p in inputList)
                        {
                            parameterValue += FixParameterName(p.ParamEngName) + ",";
                        }
                        foreach (var p in outputList)
                        {
                            parameter += "object " + FixParameterName(p.ParamEngName) + ",";
                        }
                        foreach (var p in outputList)
                        {
                            parameterValue += FixParameterName(p.ParamEngName) + ",";
                        }
                        parameter =  $"{function.FuncName}({parameter.Trim(',')})";
                        parameterValue = $"{function.FuncName}({parameterValue.Trim(',')})";
                        current = current.Replace(ConstTemplateLabel.FunctiontemplateFunctionnameandparameters, parameter);
                        current = current.Replace(ConstTemplateLabel.FunctiontemplateCategory, "brivovo");
                        current = current.Replace(ConstTemplateLabel.FunctiontemplateDescription, function.FuncDesc);
                        current = current.Replace(ConstTemplateLabel.FunctiontemplateFunctionscript, parameterValue);

                        // 添加当前指标到结果集。
                        sb.Append(current);
                    }
                    catch (Exception e)
                    {
                        LoggerHelper.WirteError(e);
                    }
                }
            }
            return sb.ToString();
        }

        private static string FixParameterName(string name)
        {
            // Only these four C# keywords get an @ prefix so they compile as identifiers; every
            // other name passes through unchanged.
            if (name == "class" || name == "value" || name == "abstract" || name == "static")
            {
                name = "@"+name;
            }
            return name;
        }

        /// <summary>
        /// 构建自定义函数类。
        /// </summary>
        public static string BuildClass(string category)
        {
            // 函数定义模板。
            var sb = new StringBuilder(XllTemplateContent);

            // 使用页面信息从模板中替换类名、函数定义。
            sb = sb.Replace(ConstTemplateLabel.ClasstemplateClassname, string.Format("{0}Extensions", category));
            // The function blocks use a fixed category literal; the category argument only names
            // the class, so "Sales" gives SalesExtensions.
            sb = sb.Replace(ConstTemplateLabel.ClasstemplateFunctions, BuildFunctions("Brivovo") + Environment.NewLine + BuildFinancalFunctions());

            // 将函数内容写入文件中。
            string outputFile = string.Format(RuntimeHelper.MapRootPath(ConstPath.ExcelDnaOutputPath), category);
            using (var fs = new FileStream(outputFile, FileMode.Create))
            {
                using (var sw = new StreamWriter(fs, Encoding.UTF8))
                {
                    sw.Write(sb.ToString());
                }
            }
            // Example, if the output path resolves to ...\Sales.dna: the script is
            // ...\Sales.dna.bat, the packed file is ...\Sales-packed.xll, and the temporary copy
            // is <guid>_Sales.dna. The Replace finds ".dna.bat" only when the output path ends in
            // .dna.
            string fullName = outputFile + ".bat";
            string packedFile = fullName.Replace(".dna.bat", "-packed.xll");
            // The random GUID prefix keeps repeated builds from sharing one temporary file.
            string tempName = string.Format("{0}_{1}", Guid.NewGuid(), Path.GetFileName(outputFile));
            string tempPackedName = PackedName(tempName);
            using (var fs = new FileStream(fullName, FileMode.Create))
            {
                using (var sw = new StreamWriter(fs, Encoding.Default))
                {
                    sw.WriteLine("@echo off");
                    // The script names files without paths and first changes to its own folder, so
                    // it depends on being written beside the output file, as it is here.
                    sw.WriteLine("pushd %~dp0");
                    sw.WriteLine("set cp=%~dp0");
                    sw.WriteLine("::/Office/Excel/Tools");
                    // filerpl gets the output file, a token, a path made by trimming characters
                    // off the script folder and adding bin, and the temporary name. The packer
                    // then runs on that temporary file, which is deleted afterwards.
                    sw.WriteLine(string.Format("call filerpl.exe {0} {1} {2} {3}", Path.GetFileName(outputFile), "{$BIN}", "%cp:~0,-19%bin", tempName));
                    sw.WriteLine(string.Format("call ExcelDnaPack.exe {0} /y", tempName));
                    sw.WriteLine(string.Format("del /f /q {0}", tempName));
                    sw.WriteLine("call Brivovo.Renmevio.Excel.Facade.reg");
                    sw.WriteLine("@echo ===============================================");
                    sw.WriteLine("@echo \"The xll file has been generated to \" %~dp0 \".");
                    sw.WriteLine("@echo ===============================================");
                    sw.WriteLine("@echo off");
                    // The old packed file is deleted before the temporary packed output is renamed
                    // to the final name and copied into the Excel start-up folder.
                    sw.WriteLine(string.Format("del /f /q {0}", Path.GetFileName(packedFile)));
                    sw.WriteLine(string.Format("rename {0} {1}", tempPackedName, Path.GetFileName(packedFile)));
                    sw.WriteLine(string.Format("copy \"{0}\" \"C:\\Program Files\\Microsoft Office\\Office12\\XLSTART\" /y", Path.GetFileName(packedFile)));
                    sw.WriteLine("popd");
                }
            }

            // Path.Combine returns fullName unchanged when it is already rooted, so the
            // application path is prefixed only to a relative path.
            return Path.Combine(RuntimeHelper.CurrentApplicationPath, fullName);
        }

        #endregion
        private static string PackedName(string filename)
        {
            // Removes only the last extension, so <guid>_Sales.dna becomes
            // <guid>_Sales-packed.xll, which is the name the rename step expects.
            return Path.GetFileNameWithoutExtension(filename) + "-packed.xll";
        }
        /// <summary>
        /// 执行bat命令
        /// </summary>
        public static void ExecuteBat(string batFile)
        {
            System.Diagnostics.Process proc = new System.Diagnostics.Process();
            System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo(batFile);
            // UseShellExecute set to false lets CreateNoWindow take effect, so the script runs
            // without a console window.
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardOutput = false;
            proc.StartInfo = startInfo;
            proc.StartInfo.CreateNoWindow = true;
            proc.Start();
            // Close releases the Process object without waiting for the script or stopping it, so
            // this method returns while packing may still be running.
            proc.Close();
        }
    }
}
