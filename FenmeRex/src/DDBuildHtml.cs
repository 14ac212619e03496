/*
 * Renders an HTML documentation set for a database. It loads a template group from the folder
 * registered for the chosen template and fills the index, left and Table templates with the
 * database code and the table list. It then copies that folder's static files into the save path
 * and writes the three rendered pages there. Any exception is shown in a message box and reported
 * as a false result.
 */
using System;
using System.Collections.Generic;
using FenmeRex.DataAccess.Components;
using Antlr.StringTemplate.Language;
using Antlr.StringTemplate;

namespace FenmeRex
{
    public class DDBuildHtml : IBuildFile
    {
        /// <summary>
        /// Htm文件生成实现
        /// </summary>
        /// <param name="TableList"></param>
        /// <returns></returns>
        public bool BuildFile(List<TableEntity> TableList, string DataBaseCode, string TemplateUrl, string SavePath)
        {
            // Stays false unless every step through the last write completes; pages written before
            // a failure are left on disk.
            bool result = false;
            try
            {
                //加载模版
                #region 加载模版
                string templateUrl = AppDomain.CurrentDomain.BaseDirectory + Common.TemplateList[TemplateUrl];
                StringTemplateGroup oGroup = new StringTemplateGroup("MyGroup", new LoadFileHtm(templateUrl), typeof(DefaultTemplateLexer));
                StringTemplate Index = oGroup.GetInstanceOf("index");
                Index.SetAttribute("DataBaseName", DataBaseCode);

                StringTemplate oTemplateLeft = oGroup.GetInstanceOf("left");
                oTemplateLeft.SetAttribute("DataBaseName", DataBaseCode);
                oTemplateLeft.SetAttribute("TableEntity", TableList);

                StringTemplate oTemplateTable = oGroup.GetInstanceOf("Table");
                oTemplateTable.SetAttribute("TableEntity", TableList);
                oTemplateTable.SetAttribute("DataBaseName", DataBaseCode);
                #endregion


                //先生成之前复制静态文件                
                Common.CopyFolder(templateUrl, SavePath);

                //生成动态文件
                #region 把生成的文书写入对应的文件
                Common.WriteFile(Index.ToString(), SavePath + @"\index.htm");
                Common.WriteFile(oTemplateLeft.ToString(), SavePath + @"\left.htm");
                Common.WriteFile(oTemplateTable.ToString(), SavePath + @"\Table.htm");
                #endregion
                result = true;
            }
            catch (Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.ToString(), "FenmeRex Error");
            }
            return result;
        }
    }

}
