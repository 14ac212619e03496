/*
 * Drives the main window: the user picks a database type and connection string, then connects to
 * load the table list into a checklist. The user then chooses tables, a template and an output
 * folder and runs the generator registered for that template. Connecting fills _TableList and
 * _DataBaseCode, which later steps read, so Go is enabled only after a connection and is disabled
 * again whenever the type or connection changes. One template further restricts which tables may
 * be checked. After a successful build the current choices are saved to an XML file in the
 * application directory and restored on the next start.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;
using FenmeRex.DataAccess.Components;
using FenmeRex.DataAccess;
using System.Diagnostics;


namespace FenmeRex
{
    public partial class FenmeRex : Form
    {
        /// <summary>
        /// 表List
        /// </summary>
        private List<TableEntity> _TableList;
        /// <summary>
        /// DataBaseCode
        /// </summary>
        private string _DataBaseCode;

        public FenmeRex()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 窗体加载
        /// </summary>
        private void FenmeRex_Load(object sender, EventArgs e)
        {
            //绑定数据源
            combDataBaseType.DataSource = new Common().GetDataBaseList();
            combConnection.DataSource = new Common().GetConnList();
            combTemplate.DataSource = new Common().GetTemplateList();

            //重置组建状态
            btGo.Enabled = false;
            lkAll.Enabled = false;
            lkClearAll.Enabled = false;
            // Default output folder under the application directory; InitConfig, called next after
            // the lists are bound, replaces it with the saved path when a settings file exists.
            tbSavePath.Text = AppDomain.CurrentDomain.BaseDirectory + @"BuildDocument\";
            //初始化用户设置
            InitConfig();
        }

        /// <summary>
        /// 创建按钮处理
        /// </summary>
        private void btGo_Click(object sender, EventArgs e)
        {
            //数据验证
            if (combDataBaseType.Text.Trim() + "" == "")
            {
                MessageBox.Show("Please Select DataBase!", "Alert");
                return;
            }
            if (tbSavePath.Text.Trim() + "" == "")
            {
                MessageBox.Show("Please Input Save Path!", "Alert");
                return;
            }
            // Only checked tables reach the generator, which is created by name:
            // Common.TemplatetypeNameList maps the template's display text to a class name that is
            // prefixed with the namespace and instantiated from the FenmeRex assembly. For
            // example, a mapping to DDBuildHtml yields FenmeRex.DDBuildHtml, and the class must
            // implement IBuildFile.
            if (chkTableList.CheckedItems.Count == 0)
            {
                MessageBox.Show("Please Select Table!", "Alert");
                return;
            }


            //实例化文件BO
            List<TableEntity> TableList = new List<TableEntity>();
            //把数据绑定到文档BO
            BuildToTable(TableList);
            //获得生成器
            IBuildFile Build = (IBuildFile)System.Activator.CreateInstance("FenmeRex", string.Format("FenmeRex.{0}", Common.TemplatetypeNameList[combTemplate.Text].ToString())).Unwrap();
            //调用生成器
            bool Built = Build.BuildFile(TableList, _DataBaseCode, combTemplate.Text, tbSavePath.Text);
            //提示用户
            if (Built)
            {
                // Settings are saved only after a successful build, so a failed run leaves the
                // previous InitData.xml as it was.
                MessageBox.Show("Create Document succeed!", "Alert");
                //保存初始化配置文件
                SaveInitConfig();
            }
            else
                MessageBox.Show("Create Document unsuccessfully", "Alert");
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="TableList"></param>
        private void BuildToTable(List<TableEntity> TableList)
        {
            // Starts from a copy of every loaded table so that _TableList itself keeps all tables,
            // then removes the unchecked ones.
            foreach (TableEntity Item in _TableList)
            {
                TableList.Add(Item);
            }


            // Collects the texts of unchecked rows; BindTableList fills each row with a TableCode,
            // so these texts match TableEntity.TableCode.
            List<string> TableCode = new List<string>();
            //计算出没有被选中的表
            for (int i = 0; i < chkTableList.Items.Count; i++)
            {
                if (!chkTableList.CheckedItems.Contains(chkTableList.Items[i]))
                {
                    TableCode.Add(chkTableList.Items[i].ToString());
                }
            }
            //把没选中的表清理
            for (int i = 0; i < TableCode.Count; i++)
            {
                int j = 0;
                foreach (TableEntity Item in TableList)
                {
                    if (Item.TableCode == TableCode[i])
                    {
                        // The break right after RemoveAt is needed because continuing the foreach
                        // over a changed list would throw; only the first table with that code is
                        // removed. For example, with A, B, C and B unchecked, j reaches 1 and the
                        // list becomes A, C.
                        TableList.RemoveAt(j);
                        break;
                    }
                    j++;
                }
            }

        }

        /// <summary>
        /// Browse按钮处理
        /// </summary>
        private void btBrowse_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                tbSavePath.Text = folderBrowserDialog1.SelectedPath;
            }
        }

        private void buConnect_Click(object sender, EventArgs e)
        {
            if (combConnection.Text.Trim() == "")
            {
                MessageBox.Show("Please Input Connection!", "Alert");
                return;
            }
            string Error = "";
            // InitDataTable has already cleared the checklist, so after a failure the table-count
            // check in btGo_Click refuses to run.
            if (!InitDataTable(out Error))
            {
                MessageBox.Show(Error, "Connection DataBase Error!");
                return;
            }
            BindTableList();
        }

        private bool InitDataTable(out string Error)
        {
            chkTableList.Items.Clear();
            Error = "";
            bool connected = true;
            try
            {
                _DataBaseCode = "";
                // The selected type text is mapped through Common.DataBaseList to the value DBHelp
                // expects, and the database code comes back through the out parameter.
                _TableList = new DBHelp().GetDataBaseTable(combConnection.Text.Trim(), Common.DataBaseList[combDataBaseType.SelectedItem.ToString().Trim()].ToString(), out _DataBaseCode);
            }
            catch (System.Exception ex)
            {
                Error = ex.ToString();
                connected = false;
            }
            return connected;
        }

        private void BindTableList()
        {
            //绑定到界面
            foreach (TableEntity Item in _TableList)
            {
                chkTableList.Items.Add(string.Format("{0}", Item.TableCode));
            }

            lkAll.Enabled = true;
            lkClearAll.Enabled = true;
            // SelectAll raises ItemCheck for each row, so with the framework template chosen,
            // tables that are neither identity tables nor views are refused here too.
            SelectAll();
            btGo.Enabled = true;
        }

        private void lkAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SelectAll();
        }

        private void SelectAll()
        {
            for (int i = 0; i < chkTableList.Items.Count; i++)
            {
                chkTableList.SetItemChecked(i, true);
            }
        }

        private void ClearAll()
        {
            for (int i = 0; i < chkTableList.Items.Count; i++)
            {
                chkTableList.SetItemChecked(i, false);
            }
        }

        private void lkClearAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ClearAll();
        }

        private void combConnection_SelectedValueChanged(object sender, EventArgs e)
        {
            // A new connection invalidates the loaded tables, so the list is emptied and the
            // actions that depend on it stay disabled until Connect succeeds again.
            chkTableList.Items.Clear();
            lkClearAll.Enabled = false;
            lkAll.Enabled = false;
            btGo.Enabled = false;
        }

        private void combDataBaseType_SelectedValueChanged(object sender, EventArgs e)
        {
            chkTableList.Items.Clear();
            lkClearAll.Enabled = false;
            lkAll.Enabled = false;
            btGo.Enabled = false;
            // Connect starts disabled in the designer and is enabled by a change of database type.
            buConnect.Enabled = true;
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            ProcessStartInfo startinfo = new ProcessStartInfo("IExplore.exe");
            startinfo.Arguments = @"www.vendor.example";
            Process process = new Process();
            process.StartInfo = startinfo;
            process.Start();
            // Disposing the Process object releases only its handle; the started browser keeps
            // running.
            process.Dispose();
        }

        /// <summary>
        /// 初始化本地配置
        /// </summary>
        private void InitConfig()
        {
            // Restores the values written by SaveInitConfig from the first row of its root table;
            // if the file is absent, the defaults set in FenmeRex_Load remain.
            FileInfo fi = new FileInfo(InitPath);
            if (fi.Exists)
            {
                DataSet ds = new DataSet();
                ds.ReadXml(InitPath);
                combDataBaseType.Text = ds.Tables["root"].DefaultView[0]["DataBaseType"].ToString();
                tbSavePath.Text = ds.Tables["root"].DefaultView[0]["SavePath"].ToString();
                combConnection.Text = ds.Tables["root"].DefaultView[0]["Connection"].ToString();
                combTemplate.Text = ds.Tables["root"].DefaultView[0]["Template"].ToString();
            }
        }

        /// <summary>
        /// 保存初始化配置
        /// </summary>
        private void SaveInitConfig()
        {
            StringBuilder oStr = new StringBuilder();
            oStr.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?>");
            oStr.Append("<root>");
            // Each value is escaped so that characters such as < or & in a path or connection
            // string keep the file readable by InitConfig.
            oStr.AppendFormat("<DataBaseType>{0}</DataBaseType>", System.Security.SecurityElement.Escape(combDataBaseType.Text.Trim()));
            oStr.AppendFormat("<SavePath>{0}</SavePath>", System.Security.SecurityElement.Escape(tbSavePath.Text.Trim()));
            oStr.AppendFormat("<Connection>{0}</Connection>", System.Security.SecurityElement.Escape(combConnection.Text.Trim()));
            oStr.AppendFormat("<Template>{0}</Template>", System.Security.SecurityElement.Escape(combTemplate.Text.Trim()));
            oStr.Append("</root>");
            Common.WriteFile(oStr.ToString(), InitPath);
        }

        private string InitPath
        {
            get { return AppDomain.CurrentDomain.BaseDirectory + @"\InitData.xml"; }
        }

        private void combTemplate_SelectionChangeCommitted(object sender, EventArgs e)
        {
            #region 权限管理代码模版
            // With this template only tables with an identity column are usable, so switching to
            // it unchecks every other table, views included; before any connection _TableList is
            // null and nothing is done.
            if (combTemplate.Text == "Build FrameWork Code (Chinese) TemplateEngine")
            {
                if (_TableList == null)
                    return;
                foreach (TableEntity tempTable in _TableList)
                {
                    if (!tempTable.IsIdentity)
                    {
                        int tempIndex = chkTableList.Items.IndexOf(tempTable.TableCode);
                        if (tempIndex >= 0)
                            chkTableList.SetItemChecked(tempIndex, false);
                    }
                }
                
            }
            #endregion
        }

        private void chkTableList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            #region 权限管理代码模版
            if (combTemplate.Text == "Build FrameWork Code (Chinese) TemplateEngine")
            {
                string tempTableCode = chkTableList.Items[e.Index].ToString();

                foreach (TableEntity tempTable in _TableList)
                {
                    if (!tempTable.IsIdentity)
                    {
                        if (!tempTable.IsView)
                        {
                            if (tempTable.TableCode == tempTableCode)
                            {
                                // Cancels the check for a table that has no identity column and is
                                // not a view, then stops at the first matching code; the template
                                // text must equal the one in combTemplate_SelectionChangeCommitted
                                // for both rules to apply together.
                                e.NewValue = CheckState.Unchecked;
                                MessageBox.Show(tempTable.TableCode + "此表不存在自动ID字段,无法生成代码!", "无法选中");
                                break;
                            }
                        }
                    }
                }
            }
            #endregion
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
           ProcessStartInfo startinfo = new ProcessStartInfo("IExplore.exe");
            startinfo.Arguments = @"framework.vendor.example/help/?FenmeRex.htm";
            Process process = new Process();
            process.StartInfo = startinfo;
            process.Start();
            process.Dispose();
         
        }
    }
}
