/*
 * Manages Excel templates kept on an FTP server and in a local cache. Templates are downloaded
 * with the JobConst credentials into the folder LocalRootPath + RelativePath, and the version
 * cached for each template is kept as a JSON list of id/version pairs in the office setting
 * TemplateVersion. OpenExcelTemplate(OfficeTemplateInfo) ties these together: it opens the cached
 * file when CompareLocalVersion confirms its version, otherwise downloads it, records the version
 * with UpdateLocalVersionConfig and opens the download as a new workbook. Other members rename,
 * delete, list and upload server files, or forward template and category records to
 * ExcelTemplateDao.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Office.Interop.Excel;
using System.IO;
using System.Net;
using Brivovo.Renmevio.Office.Core.Utils.Excel;
using Brivovo.Renmevio.Core.Utils;
using Brivovo.Renmevio.Office.Core.Utils;
using Brivovo.Renmevio.Office.Core.Entity;
using Brivovo.Renmevio.Excel.BLL.OfficeData.Schema;
using Brivovo.Renmevio.Office.Core.Consts;
using Brivovo.Renmevio.Office.Data.Entity;
using Brivovo.Renmevio.Office.Data;
using Brivovo.Renmevio.Office.App.Base;
using DataTable = System.Data.DataTable;

namespace Brivovo.Renmevio.Excel.BLL.ExcelTemplate
{
    /// <summary>
    /// excel模板类
    /// </summary>
    public class ExcelTemplateParser
    {
        #region 打开文件
        /// <summary>
        /// 从FTP下载文件
        /// </summary>
        /// <param name="uri">
        /// 服务器上文件地址，如"ftp://192.168.100.100/dailysheet.txt"
        /// </param>
        /// <returns>
        /// 执行结果状态
        /// </returns>
        public static string DownloadFile(string uri)
        {
            // The uri must be a full FTP address, since it is parsed with new Uri. The file is
            // stored in the local template folder under the uri's file name, replacing any file
            // already there (FileMode.Create), and copied in 2048-byte chunks until Read returns
            // 0. The result is the local path, or an empty string on any failure, which callers
            // test with Length > 0.
            FileStream fileStream = null;
            try
            {
                string root = Path.Combine(JobConst.LocalRootPath, JobConst.RelativePath);
                if (!Directory.Exists(root))
                {
                    Directory.CreateDirectory(root);
                }
                // Plain concatenation works because RelativePath ends in '/', so root already ends
                // in a separator.
                string file = root + Path.GetFileName(uri);
                fileStream = new FileStream(file, FileMode.Create);
                FtpWebRequest ftpReq = (FtpWebRequest)WebRequest.Create(new Uri(uri));
                ftpReq.Method = WebRequestMethods.Ftp.DownloadFile;
                ftpReq.UseBinary = true;
                ftpReq.Credentials = new NetworkCredential(JobConst.ftpUserID, JobConst.ftpPassword);
                FtpWebResponse ftpRespon = (FtpWebResponse)ftpReq.GetResponse();
                Stream webStream = ftpRespon.GetResponseStream();
                byte[] buffer = new byte[2048];
                int readCount = webStream.Read(buffer, 0, buffer.Length);
                while (readCount > 0)
                {
                    fileStream.Write(buffer, 0, readCount);
                    readCount = webStream.Read(buffer, 0, buffer.Length);
                }
                webStream.Close();
                fileStream.Close();
                ftpRespon.Close();
                return file;
            }
            catch (Exception ex)
            {
                if (fileStream != null)
                    fileStream.Close();
                LoggerHelper.WirteError(ex);
                return "";
            }
        }
        #endregion

        #region 移动台账文件到备份目录下
        /// <summary>
        /// 移动台账文件到备份目录下
        /// </summary>
        /// <param name="uri">FTP服务器文件地址</param>
        public static bool MoveTOBackUp(string uri)
        {
            // Renames the server file into /ledger/bak/; any failure returns false and nothing is
            // logged.
            try
            {
                FtpWebRequest ftpReq = (FtpWebRequest)WebRequest.Create(new Uri(uri));
                ftpReq.Method = WebRequestMethods.Ftp.Rename;
                // For a uri ending in x.cdr the new name is /ledger/bak/x.cdr.<new GUID>.bak, so
                // repeated backups of the same file name never collide.
                ftpReq.RenameTo = @"/ledger/bak/" + Path.GetFileName(uri) + "." + Guid.NewGuid().ToString() + ".bak";
                ftpReq.UseBinary = true;
                ftpReq.Credentials = new NetworkCredential(JobConst.ftpUserID, JobConst.ftpPassword);
                FtpWebResponse ftpRespon = (FtpWebResponse)ftpReq.GetResponse();
                Stream webStream = ftpRespon.GetResponseStream();
                webStream.Close();
                ftpRespon.Close();
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        #endregion

        #region 删除服务器文件(抛出异常)
        public static void DeleteFile(string uri)
        {
            // Every failure, including a file that does not exist, is swallowed, which lets
            // UploadFile call this before each upload. KeepAlive is off so the connection closes
            // after this one command, and the response text is read but not used.
            try
            {
                FtpWebRequest ftpReq = (FtpWebRequest)WebRequest.Create(new Uri(uri));
                ftpReq.Credentials = new NetworkCredential(JobConst.ftpUserID, JobConst.ftpPassword);
                ftpReq.KeepAlive = false;
                ftpReq.Method = WebRequestMethods.Ftp.DeleteFile;
                string result = String.Empty;
                FtpWebResponse response = (FtpWebResponse)ftpReq.GetResponse();
                Stream webStream = response.GetResponseStream();
                StreamReader readStream = new StreamReader(webStream);
                result = readStream.ReadToEnd();
                readStream.Close();
                webStream.Close();
                response.Close();
            }
            catch (Exception ex)
            {
            }
        }
        #endregion

        #region 获取服务器上所有文件的列表

        /// <summary>
        /// 获取服务器上所有文件的列表
        /// </summary>
        /// <returns>字符串数组中返回所有文件名</returns>
        public static string[] GetFileList()
        {
            // Lists the /ledger/ folder under FTPAddress and keeps only names whose extension is
            // .cdr in any letter case.
            StringBuilder result = new StringBuilder();
            try
            {
                FtpWebRequest ftpReq = (FtpWebRequest)FtpWebRequest.Create(new Uri(JobConst.FTPAddress + "/ledger/"));
                ftpReq.UseBinary = true;
                ftpReq.Credentials = new NetworkCredential(JobConst.ftpUserID, JobConst.ftpPassword);
                ftpReq.Method = WebRequestMethods.Ftp.ListDirectory;
                WebResponse webRes = ftpReq.GetResponse();
                StreamReader sreader = new StreamReader(webRes.GetResponseStream());
                string lineStr = sreader.ReadLine();
                while (lineStr != null)
                {
                    // Extensions are compared in upper case, so A.Cdr passes while A.cdrx does
                    // not.
                    if (Path.GetExtension(lineStr).ToUpper() == ".CDR")
                    {
                        Console.WriteLine(lineStr);
                        result.Append(lineStr);
                        result.Append("\n");
                    }
                    lineStr = sreader.ReadLine();
                }
                // The trailing newline is dropped before splitting, and RemoveEmptyEntries makes a
                // folder with no matching file give an empty array.
                if (result.Length > 0)
                    result.Remove(result.ToString().LastIndexOf('\n'), 1);
                sreader.Close();
                webRes.Close();
                return result.ToString().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            }
            catch (Exception ex)
            {
                // Null means the request failed, which callers must tell apart from an empty array
                // meaning no .cdr file exists.
                return null;
            }
        }
        #endregion

        #region 上传单个文件
        public static bool UploadFile(FileInfo fileInf)
        {

            // The target is the file's name directly under FTPAddress: slashes are trimmed from
            // both ends of the address and exactly one '/' is added. Any remote file of that name
            // is deleted first, so the upload replaces it.
            string uri = JobConst.FTPAddress.Trim('/') + "/" + fileInf.Name;
            DeleteFile(uri);
            FtpWebRequest ftpReq = (FtpWebRequest)FtpWebRequest.Create(new Uri(uri));
            ftpReq.Credentials = new NetworkCredential(JobConst.ftpUserID, JobConst.ftpPassword);
            ftpReq.Method = WebRequestMethods.Ftp.UploadFile;
            ftpReq.UseBinary = true;
            ftpReq.ContentLength = fileInf.Length;
            ftpReq.EnableSsl = false;
            byte[] buffer = new byte[2048];
            // Creating the request and opening the local file happen outside the try block, so
            // errors there reach the caller instead of giving false.
            FileStream fileStream = fileInf.OpenRead();
            try
            {
                Stream strm = ftpReq.GetRequestStream();

                // The file is streamed in 2048-byte chunks until Read returns 0; ContentLength was
                // set to the file's size above.
                int contentLen = fileStream.Read(buffer, 0, buffer.Length);
                while (contentLen != 0)
                {
                    strm.Write(buffer, 0, contentLen);
                    contentLen = fileStream.Read(buffer, 0, buffer.Length);
                }
                strm.Close();
                fileStream.Close();
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                fileStream.Close();
                return false;
            }
        }

        #endregion

        #region 保存本地打开的文件并上传
        /// <summary>
        /// 保存本地打开的文件并上传
        /// </summary>
        /// <param name="fileName"></param>
        public static bool SaveAndUploadCurrentFile(string fileName)
        {
            // SaveCopyAs writes a copy of the active workbook into the local template folder
            // without changing the workbook's own path; true is returned only when that copy
            // exists and UploadFile succeeds.
            string root = Path.Combine(JobConst.LocalRootPath, JobConst.RelativePath);
            string filePath = Path.Combine(root, fileName);
            ExcelGlobals.CurrentWorkbook.SaveCopyAs(filePath);
            FileInfo fileInf = new FileInfo(filePath);
            if (fileInf.Exists)
            {
                if (!UploadFile(fileInf))
                {
                    return false;
                }
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region 打开标准模板
        public static void OpenExcelTemplate(OfficeTemplateInfo info)
        {
            if (info == null)
                return;
            // The cache file is the template folder plus the file name of info.RelativePath; the
            // same RelativePath is used as the full FTP uri when downloading.
            string root = Path.Combine(JobConst.LocalRootPath, JobConst.RelativePath);
            string file = root + Path.GetFileName(info.RelativePath);
            if (!Directory.Exists(root))
            {
                Directory.CreateDirectory(root);
            }
            FileInfo fileInfo = new FileInfo(file);
            if (fileInfo.Exists)
            {
                // A cached file is reused only when the version stored for info.Id equals
                // info.VerNum; otherwise it is downloaded again over the old copy.
                bool versionIsSame = CompareLocalVersion(info.Id, info.VerNum);
                if (versionIsSame)
                {
                    OpenExcelTemplate(file);
                }
                else
                {
                    string uri = DownloadFile(info.RelativePath);
                    // The version is recorded only after a successful download; on failure uri is
                    // empty, the open below does nothing and the next call tries the download
                    // again.
                    if (uri.Length > 0)
                        UpdateLocalVersionConfig(info.Id, info.VerNum);
                    OpenExcelTemplate(uri);
                }
            }
            else
            {
                // With no cached file the template is downloaded, its version recorded and the
                // file opened, the same steps as for a stale copy.
                string uri = DownloadFile(info.RelativePath);
                if (uri.Length > 0)
                    UpdateLocalVersionConfig(info.Id, info.VerNum);
                OpenExcelTemplate(uri);
            }
            
        }
        #endregion

        #region 根据模板Id打开标准模板
        public static void OpenExcelTemplateById(string id)
        {
            // When no template matches, OpenExcelTemplate gets null and returns without action;
            // OpenExcelTemplateByTempNum behaves the same way.
            OfficeTemplateInfo info = ExcelTemplateDao.SelectTemplateInfoById(id);
            OpenExcelTemplate(info);
        }
        #endregion

        #region 根据模板编码打开标准模板
        public static void OpenExcelTemplateByTempNum(string tempnum)
        {
            OfficeTemplateInfo info = ExcelTemplateDao.SelectTemplateInfoByTempNum(tempnum);
            OpenExcelTemplate(info);
        }
        #endregion

        #region 打开模板
        public static void OpenExcelTemplate(string filePath)
        {
            // A blank path, such as DownloadFile's failure result, is ignored. Workbooks.Add with
            // a file path creates a new workbook based on that file, so the cached template itself
            // is not the workbook being edited.
            if (filePath.Trim().Length < 1)
                return;
            ExcelGlobals.Application.Workbooks.Add(filePath);
        }
        #endregion

        #region 生成新的模板版本号
        /// <summary>
        /// 生成新的模板版本号
        /// </summary>
        /// <param name="category">分类</param>
        /// <param name="version">原版本号</param>
        public static string GenerateNewVersion(string category, string version)
        {
            string newVersion = string.Empty;
            // Versions have the form prefix-NNNN; a null or empty version, or one without '-',
            // starts again at E<category>-0001, e.g. category X gives EX-0001.
            if (version == null || version.Length < 1)
            {
                newVersion = string.Format("E{0}-0001", category);
            }
            else
            {
                string[] split = version.Split('-');
                if (split.Length > 1)
                {
                    // Only the number after the first '-' is incremented and padded to four
                    // digits, e.g. EX-0009 becomes EX-0010. Text after a second '-' is dropped
                    // (A-12-3 gives A-0013), PadLeft never truncates so 9999 becomes 10000, and a
                    // non-numeric part makes Convert.ToInt32 throw to the caller.
                    newVersion = string.Format("{0}-{1}", split[0], (Convert.ToInt32(split[1]) + 1).ToString().PadLeft(4, '0'));
                }
                else
                {
                    newVersion = string.Format("E{0}-0001", category);
                }
            }

            return newVersion;
        }
        #endregion

        #region 比較本地的版本號
        public static bool CompareLocalVersion(string id, string version)
        {
           // A missing or blank TemplateVersion setting counts as no match, which makes
           // OpenExcelTemplate download the template.
           var config =
                 OfficeSettingsOperator.DefaultInstance.GetConfiguration(
                     ConstOfficeSettings.TemplateVersion);
            //如果没有配置默认为最小值
            if (config == null || config.Value.Trim().Length < 1)
            {
                return false;
            }
            List<ExcelKeyValueType<string, string>> list = JSONHelper.DeserializeObject<List<ExcelKeyValueType<string, string>>>(config.Value);
            // True only when one entry has Text equal to id and Value equal to version; an entry
            // with the same id but a different version gives false.
            foreach (ExcelKeyValueType<string, string> keyValue in list)
            {
                if (keyValue.Text == id && keyValue.Value == version)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region 更新本地的模板version配置
        public static void UpdateLocalVersionConfig(string id, string version)
        {
            try
            {
                // Errors anywhere here are swallowed; if the setting is not written,
                // CompareLocalVersion keeps returning false and the template is downloaded again
                // on the next open.
                string json = string.Empty;
                var config =
                     OfficeSettingsOperator.DefaultInstance.GetConfiguration(
                         ConstOfficeSettings.TemplateVersion);
                List<ExcelKeyValueType<string, string>> list;
                //如果没有配置默认为最小值
                if (config == null || config.Value.Trim().Length < 1)
                {
                    list = new List<ExcelKeyValueType<string, string>>();
                    list.Add(new ExcelKeyValueType<string, string>(version, id));
                }
                else
                {
                    list = JSONHelper.DeserializeObject<List<ExcelKeyValueType<string, string>>>(config.Value);
                    // Only the first entry with this id gets the new version, and the All check
                    // below adds an entry only when no entry has the id, so existing duplicates
                    // stay as they are.
                    foreach (ExcelKeyValueType<string, string> keyValue in list)
                    {
                        if (keyValue.Text == id)
                        {
                            keyValue.Value = version;
                            break;
                        }
                    }
                    if (list.All(keyValue => keyValue.Text != id))
                    {
                        list.Add(new ExcelKeyValueType<string, string>(version, id));
                    }
                }
                // The whole list is serialized back to JSON and passed to
                // OfficeSettingsOperator.Add under the TemplateVersion key.
                json = JSONHelper.SerializeObject(list);
                OfficeSettingsOperator.DefaultInstance.Add(
                     new ConfigurationAdd[]
                     {
                             new ConfigurationAdd
                             {
                                 Key = ConstOfficeSettings.TemplateVersion,
                                 Value = json
                             }
                     });
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// 生成模板工具新本地配置表
        /// </summary>
        /// <param name="id"></param>
        /// <param name="version"></param>
        public static void UpdateLocalTset(string id, string version)
        {
            // Rebuilds the TemplateVersion setting as '|'-separated id_version items: the item
            // whose text before its first '_' equals id gets the new version, other items are
            // copied, and a new item is appended when none matched. For "a_1|b_2" with id b and
            // version 3 the result is "a_1|b_3" once the '|' at both ends are trimmed. A missing
            // setting starts from an empty list, and an id that itself contains '_' never matches
            // an existing item.
            var config =
                     OfficeSettingsOperator.DefaultInstance.GetConfiguration(
                         ConstOfficeSettings.TemplateVersion);
            string configValue = string.Empty;
            if (config != null)
            {
                configValue = config.Value;
            }
            StringBuilder newConfigValue=new StringBuilder("|");
            string[] configs = configValue.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            string[] itemConfig;
            foreach (string item in configs)
            {
                itemConfig = item.Split('_');
                if (itemConfig[0] == id)
                {
                    newConfigValue.Append(itemConfig[0] + "_" + version + "|");
                }
                else
                {
                    newConfigValue.Append(item + "|");
                }
            }
            if (configs.All(item => item.Split('_')[0] != id))
            {
                newConfigValue.Append(id + "_" + version + "|");
            }
            OfficeSettingsOperator.DefaultInstance.Add(
                 new ConfigurationAdd[]
                 {
                      new ConfigurationAdd
                      {
                           Key = ConstOfficeSettings.TemplateVersion,
                           Value = newConfigValue.ToString().Trim('|')
                      }
                 });
        }
        #endregion

        #region 本地数据库中获取excel模板列表

        /// <summary>
        /// 获取excel模板列表
        /// </summary>
        /// <param name="categoryCodes">类别编码</param>
        public static DataTable GetTemplateList(string categoryCodes)
        {
            return ExcelTemplateDao.GetTemplateList(categoryCodes);
        }

        #endregion

        #region 根据模板ID获取excel模板信息
        /// <summary>
        /// 根据模板ID获取excel模板信息
        /// </summary>
        /// <param name="id">模板ID</param>
        /// <returns>模板信息</returns>
        public static OfficeTemplateInfo SelectTemplateInfoById(string id)
        {
            return ExcelTemplateDao.SelectTemplateInfoById(id);
        }
        #endregion

        #region 根据模板编码获取excel模板信息
        /// <summary>
        /// 根据模板编码获取excel模板信息
        /// </summary>
        /// <param name="tempNum">模板编码</param>
        /// <returns>模板信息</returns>
        public static OfficeTemplateInfo SelectTemplateInfoByTempNum(string tempNum)
        {
            return ExcelTemplateDao.SelectTemplateInfoByTempNum(tempNum);
        }
        #endregion

        #region 创建模板信息

        /// <summary>
        /// 创建模板信息
        /// </summary>
        /// <param name="info">模板信息</param>
        /// <returns>创建结果</returns>
        public static bool CreateNewTemplateInfo(OfficeTemplateInfo info)
        {
            return ExcelTemplateDao.CreateNewTemplateInfo(info);
        }
        #endregion

        #region 修改模板信息

        /// <summary>
        /// 修改模板信息
        /// </summary>
        /// <param name="info">模板信息</param>
        /// <returns>修改结果</returns>
        public static bool UpdateTemplateInfo(OfficeTemplateInfo info)
        {
            return ExcelTemplateDao.UpdateTemplateInfo(info);
        }
        #endregion

        #region 验证模板名称是否已存在

        /// <summary>
        /// 验证模板名称是否已存在
        /// </summary>
        /// <param name="templateName">模板名称</param>
        /// <param name="categoryCode">分类编码</param>
        /// <param name="templateId">模板ID,编辑时传入</param>
        /// <returns>验证结果</returns>
        public static bool CheckTemplateNameIsExist(string templateName, string categoryCode, string templateId)
        {
            return ExcelTemplateDao.CheckTemplateNameIsExist(templateName, categoryCode, templateId);
        }
        #endregion

        #region 修改模板状态
        /// <summary>
        /// 修改模板状态
        /// </summary>
        /// <param name="id">模板ID</param>
        /// <param name="status">状态值</param>
        /// <returns>操作结果</returns>
        public static bool ChanageTemplateInfoStatus(string id, int status)
        {
            // The record is read, only TempStatus is changed and the whole record is written back;
            // false when no template has this id.
            OfficeTemplateInfo info = SelectTemplateInfoById(id);
            if (info != null)
            {
                info.TempStatus = status;
                return UpdateTemplateInfo(info);
            }
            return false;
        }
        #endregion

        #region 删除模板信息
        /// <summary>
        /// 删除模板信息
        /// </summary>
        /// <param name="id">模板ID</param>
        /// <returns>删除结果</returns>
        public static bool DeleteTemplateInfo(string id)
        {
            return ExcelTemplateDao.DeleteTemplateInfo(id);
        }
        #endregion

        #region 取消新建工作表
        public static bool DeleteNewRecordType(string id)
        {
            return ExcelTemplateDao.DeleteNewRecordType(id);
        }
        #endregion

        #region 创建模板分类
        public static bool CreateTemplateTypeInfo(string name, string code, string pcode)
        {
            return ExcelTemplateDao.CreateTemplateTypeInfo(name, code, pcode);
        }
        #endregion

        #region 更新模板分类
        public static bool UpdateTemplateTypeInfo(string id, string name, string code, string pcode)
        {
            return ExcelTemplateDao.UpdateTemplateTypeInfo(id, name, code, pcode);
        }
        #endregion

        #region 获取类型
        public static DataTable GetTemplateCategoryList()
        {
            return ExcelTemplateDao.GetTemplateCategoryList();
        }
        #endregion
    }
}
