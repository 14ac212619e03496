/*
 * Reads Config.xml once into a static DataSet when the Common class is first used. It turns the
 * "Item" rows into lists of connection strings, template name/path pairs, template type names and
 * database types, picking rows by which ID column equals 0. It also offers file helpers for
 * writing UTF-8 text, copying a folder tree and building runs of zeros. GetTemplateList and
 * GetDataBaseList read their keys through the static properties, and those properties rebuild
 * their collections on every access.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using FenmeRex.DataAccess.Components;
using Microsoft.VisualBasic;
namespace FenmeRex
{
    #region 读取配置文件（AppCfg），（TemplateCfg）

    public class Common
    {
        /// <summary>
        /// Shared by every instance and static member. It is filled only by the static constructor,
        /// so if Config.xml cannot be read there, the type fails to initialise and every member of
        /// Common becomes unusable.
        /// </summary>
        static DataSet _GetConfig;
        /// <summary>
        /// 静态构造，加载Config.xml
        /// </summary>
        static Common()
        {
            _GetConfig = new DataSet();
            _GetConfig.ReadXml("Config.xml");
        }

        /// <summary>
        /// 返回数据库连接字符串列表
        /// </summary>
        public List<String> GetConnList()
        {
            List<String> lstConnection = new List<string>();

            // Keeps only the rows whose Connection_ID column equals 0 and returns their ConnSql
            // values in the order Select yields them.
            foreach (DataRow dr in _GetConfig.Tables["Item"].Select("Connection_ID=0"))
            {
                lstConnection.Add(dr["ConnSql"].ToString());
            }

            return lstConnection;
        }

        /// <summary>
        /// 返回模板列表
        /// </summary>
        public List<String> GetTemplateList()
        {
            List<String> lstTemplate = new List<string>();

            // TemplateList is a SortedList, so the names come back sorted by key rather than in
            // file order.
            foreach (string key in TemplateList.Keys)
            {
                lstTemplate.Add(key);
            }

            return lstTemplate;
        }

        /// <summary>
        /// 返回数据库类型
        /// </summary>
        public List<String> GetDataBaseList()
        {
            List<String> lstDataBase = new List<string>();

            // DataBaseList is a Hashtable, so the order of the database names is not defined.
            foreach (string key in DataBaseList.Keys)
            {
                lstDataBase.Add(key);
            }

            return lstDataBase;
        }

        /// <summary>
        /// 模板列表，SortedList数组
        /// </summary>
        public static SortedList TemplateList
        {
            get
            {
                SortedList tempSortedList = new SortedList();
              
                foreach (DataRow dr in _GetConfig.Tables["Item"].Select("Template_ID=0"))
                {
                    // SortedList.Add throws on a duplicate key, so two template rows with the same
                    // name make this getter throw.
                    tempSortedList.Add(dr["name"].ToString(), dr["Path"].ToString());
                }

                return tempSortedList;
            }
        }

        /// <summary>
        /// 模板类型名列表，Hashtable
        /// </summary>
        public static Hashtable TemplatetypeNameList
        {
            get
            {
                Hashtable tempHashTable = new Hashtable();

                foreach (DataRow dr in _GetConfig.Tables["Item"].Select("Template_ID=0"))
                {
                    // Uses the same row filter as TemplateList but maps each name to typeName
                    // instead of Path. A duplicate name makes Add throw here too.
                    tempHashTable.Add(dr["name"].ToString(), dr["typeName"].ToString());
                }

                return tempHashTable;
            }
        }

        /// <summary>
        /// 数据库列表，Hashtable
        /// </summary>
        public static Hashtable DataBaseList
        {
            get
            {
                Hashtable tempHashTable = new Hashtable();

                foreach (DataRow dr in _GetConfig.Tables["Item"].Select("DataBase_ID=0"))
                {
                    // A repeated DBName makes Hashtable.Add throw.
                    tempHashTable.Add(dr["DBName"].ToString(), dr["typeName"].ToString());
                }

                return tempHashTable;
            }
        }
        #endregion

        #region 文件写入

        /// <summary>
        ///  写入文件
        /// </summary>
        /// <param name="FilePath">写入文件的路径</param>
        /// <param name="FileTxt">写入文件的文本</param>
        /// <returns>是否写入成功</returns>
        public static bool WriteFile(String FileTxt, String FilePath)
        {
            Boolean BackBool = false;
            try
            {
                // Creates any missing parent folders first. If this step or the write throws, the
                // catch below turns the exception into a false result.
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));//创建文件所在文件夹

                // FileMode.Create replaces an existing file of the same name. The using blocks
                // close the file even when writing fails.
                using (FileStream stream = new FileStream(FilePath, FileMode.Create, FileAccess.ReadWrite))
                using (StreamWriter writer = new StreamWriter(stream, Encoding.UTF8))
                {
                    writer.Write(FileTxt);
                    writer.Flush();
                }
                BackBool = true;
            }
            catch
            {
                // The exception is discarded, so callers only learn that the write failed, not
                // why.
                BackBool = false;
            }

            return BackBool;
        }
        #endregion
        /// <summary>
        /// 拷贝
        /// </summary>
        /// <param name="SourcePath">源文件夹</param>
        /// <param name="DestinPath">目标文件夹</param>
        public static void CopyFolder(string SourcePath, string DestinPath)
        {
            if (!Directory.Exists(DestinPath))
            {
                Directory.CreateDirectory(DestinPath);

            }

            DirectoryInfo sourceDir = new DirectoryInfo(SourcePath);
            FileInfo[] fileArray = sourceDir.GetFiles();

            foreach (FileInfo file in fileArray)
            {
                // Existing files with the same name in the destination are overwritten.
                file.CopyTo(DestinPath + @"\" + file.Name, true);
            }

            DirectoryInfo[] subDirArray = sourceDir.GetDirectories();

            foreach (DirectoryInfo subDir in subDirArray)
            {

                // Recurses into each subfolder, so the whole tree is mirrored. For example,
                // SourcePath\b\x.txt is copied to DestinPath\b\x.txt.
                CopyFolder(subDir.FullName, DestinPath + @"\" + subDir.Name);
            }

        }

       /// <summary>
       /// Returns j zeros, for example BuildZero(3) gives "000". When j is 0 or negative the loop
       /// does not run and an empty string is returned.
       /// </summary>
       public static string BuildZero(int j)
        {
            string sTempInterval = "";
            for (int i = 0; i < j; i++)
            {
                sTempInterval += "0";
            }
            return sTempInterval;
        }
    }
}
