/*
 * Generates a data-access and web-page code skeleton from a list of database tables by running
 * XSLT stylesheets (kept as .htm files) over XML built from the table metadata. BuildFile drives
 * the whole run: it loads and asks for a namespace identifier, writes one stored-procedure script
 * for all non-view tables, converts every table into .NET-oriented column descriptions, and feeds
 * those descriptions to the Components, Data and Web templates in turn. The column conversions
 * decide, per SQL type, the .NET, SqlDbType, OleDb and Oracle type names, default-value literals
 * and ready-made C# and HTML snippets that the templates paste into the output. The chosen
 * namespace is kept in the NameSpace field and saved to an XML file beside the executable only
 * after a run succeeds, so the next run offers it again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using FenmeRex.DataAccess;
using System.IO;
using FenmeRex.DataAccess.Components;
using System.Xml.Xsl;
using System.Xml.Serialization;
using System.Xml;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using System.Data;

namespace FenmeRex
{
    /// <summary>
    /// Keeps one piece of state across calls, the NameSpace field, which BuildFile sets before any
    /// other method here runs; the conversion methods copy it into every serialized record, and the
    /// Data step also puts it into the business facade's file name.
    /// </summary>
    public class DDBuildFrameWorkTemplateEngine : IBuildFile
    {
        /// <summary>
        /// 命名空间
        /// </summary>
        private string NameSpace;

        #region 生成文件
        /// <summary>
        /// 生成文件
        /// </summary>
        /// <param name="TableList">选择的表</param>
        /// <param name="TemplateUrl">模板目录, Common.TemplateList[TemplateUrl]</param>
        /// <param name="SavePath">保存路径</param>
        /// <returns></returns>
        public bool BuildFile(List<TableEntity> TableList, string DataBaseCode, string TemplateUrl, string SavePath)
        {
            // Loads the namespace saved by an earlier successful run so it can be offered as the
            // default answer below; if no saved file exists the field keeps whatever value it
            // already had.
            InitConfig();
            // Whatever the user types, including an empty string, becomes the namespace with no
            // check. This prompt and InitConfig run outside the try, so an error in either reaches
            // the caller instead of the message box.
            NameSpace = Interaction.InputBox("不能与其它项目生成相同", "请输入要生成程序的命名空间标识", NameSpace, 100, 100);
            bool result = false;

            try
            {
                // The template folder is the application base directory joined directly to the
                // path registered under TemplateUrl, with no separator added, so every template
                // path built below is simply appended to this string.
                string TemplateDir = AppDomain.CurrentDomain.BaseDirectory + Common.TemplateList[TemplateUrl];

                #region 生成Sql存储过程
                // Works from the raw TableEntity list rather than the converted one, because the
                // SQL output needs its own column form (TableColumeToSql) with SQL type text and
                // SQL defaults.
                BuildStoreProcedure(TemplateDir, TableList, SavePath);
                #endregion

                #region 构造模板数据
                // Must run before the three steps below, which all read TableNets or its
                // serialized XML; it is also where each column's .NET type and snippets are worked
                // out.
                TableEntityNets TableNets = ConvertToTableEntityNets(TableList);
                // The whole list is serialized once here and only the Data step uses this text;
                // Components and Web serialize one table at a time instead.
                string xmlTableList = Serialize<TableEntityNets>(TableNets);
                #endregion

                #region 生成Components
                // Produces one entity source file per table, views included.
                BuildComponents(TemplateDir, TableNets, SavePath);
                #endregion

                #region 生成Data
                // Feeds the XML of every table at once to each Data template, so each output file
                // covers all selected tables.
                BuildDataClass(TemplateDir, xmlTableList, SavePath);
                #endregion

                #region 生成Web
                // Produces a folder of pages per table; views get fewer pages than tables.
                BuildWeb(TemplateDir, TableNets, SavePath);
                #endregion
                // Reached only when every step above finished without throwing, so a partial run
                // still returns false even though earlier files may already be written.
                result = true;
                // The namespace is saved only after a complete run, so a failed run leaves the
                // previously saved value in place.
                SaveInitConfig();
            }
            catch (Exception ex)
            {
                // Any failure in the steps above is reported to the user and swallowed; the caller
                // only sees the false result.
                MessageBox.Show("DDBuildFrameWork Error:" + ex.ToString(), "Alert");
            }

            return result;
        }
        #endregion

        #region 生成Store Procedure

        #region 生成过程语句
        /// <summary>
        /// 生成过程语句
        /// </summary>
        /// <param name="TemplateDir">模板目录</param>
        /// <param name="TableList">选择的表</param>
        /// <param name="SavePath"></param>
        public void BuildStoreProcedure(string TemplateDir, List<TableEntity> TableList, string SavePath)
        {
            // One stylesheet is applied to every table, and its outputs are joined into a single
            // script file.
            string StoreProcedureTemplate = TemplateDir + @"Sql\StoreProcedure.htm";
            string xmlSqlTableCol = "";
            StringBuilder resultBuilder = new StringBuilder();
            TableEntitySql tableEntitySql;

            #region 生成Sql文件
            // Views are skipped entirely, so a selection made up only of views still writes a
            // StoreProcedure.sql, but an empty one.
            foreach (TableEntity tableEntity in TableList)
            {
                if (!tableEntity.IsView)
                {
                    tableEntitySql = new TableEntitySql();
                    tableEntitySql.NameSpace = NameSpace;
                    // Each table gets its own timestamp text taken at the moment it is processed,
                    // unlike the .NET side where one timestamp is shared by all tables.
                    tableEntitySql.DateTime = DateTime.Now.ToString();
                    tableEntitySql.TableName = tableEntity.TableName;
                    tableEntitySql.TableCode = tableEntity.TableCode;
                    // The column list is converted first because the three filtered lists below
                    // are built from these converted items, not from the raw columns; each
                    // filtered list holds the same objects, not copies.
                    tableEntitySql.TableColume = ConvertToTableColumeToSql(tableEntity.TableColume);
                    tableEntitySql.TableColumeToSql_Identity = TableColumeToSql_Identity(tableEntitySql.TableColume);
                    // Holds all key columns, but is emptied when the only key is the identity
                    // column; see TableColumeToSql_Key.
                    tableEntitySql.TableColumeToSql_Key = TableColumeToSql_Key(tableEntitySql.TableColume);
                    tableEntitySql.TableColumeToSql_NoIdentity = TableColumeToSql_NoIdentity(tableEntitySql.TableColume);

                    xmlSqlTableCol = Serialize<TableEntitySql>(tableEntitySql);

                    // Each table's generated text is appended in list order with no separator
                    // added between tables, so any spacing between procedures must come from the
                    // stylesheet.
                    resultBuilder.Append(xslt(StoreProcedureTemplate, xmlSqlTableCol));
                }
            }
            #endregion
            // The file name is fixed, so each run overwrites the previous script in the same save
            // path.
            Common.WriteFile(resultBuilder.ToString(), string.Format(@"{0}\Sql\StoreProcedure.sql", SavePath));

            // Both paging scripts are copied as-is from the template folder with overwrite set, so
            // they are refreshed on every run; File.Copy throws if the target Sql folder does not
            // exist, and the catch in BuildFile then reports it.
            File.Copy(TemplateDir + @"\Sql\SuperPaging2000分页存储过程.Sql", SavePath + @"\Sql\SuperPaging2000分页存储过程.Sql", true); //分页存储过程，Sql，SqlServer2000
            File.Copy(TemplateDir + @"\Sql\SupesoftPage2005分页存储过程.sql", SavePath + @"\Sql\SupesoftPage2005分页存储过程.sql", true); //分页存储过程， Sql， SqlServer2005
        }
        #endregion
        #endregion

        #region 生成Components
        /// <summary>
        /// 生成Components
        /// </summary>
        /// <param name="TemplateDir">模板目录</param>
        /// <param name="TableList">选择的表</param>
        private void BuildComponents(string TemplateDir, TableEntityNets TableList, string SavePath)
        {
            // Every table shares this one stylesheet; only the XML fed to it changes on each pass
            // of the loop.
            string xslFileCS = TemplateDir + @"FrameWork\Components\Components" + ".htm";
            string xmlFileCS = "";
            string outputCode = "";

            // Includes views, since no IsView test is made here.
            foreach (TableEntityNet TableNet in TableList.TableNames)
            {
                xmlFileCS = Serialize<TableEntityNet>(TableNet);
                outputCode = xslt(xslFileCS, xmlFileCS);

                // The output name is the table code plus "Entity.cs", for example "Orders" gives
                // FrameWork\Components\OrdersEntity.cs under the save path.
                Common.WriteFile(outputCode, string.Format(@"{0}\FrameWork\Components\{1}Entity.cs", SavePath, TableNet.TableCode));
            }
        }
        #endregion

        #region 生成Data
        /// <summary>
        /// 生成Data类
        /// </summary>
        /// <param name="xmlTableList">选择的表</param>
        private void BuildDataClass(string templateDir, string xmlTableList, string savePath)
        {
            // Four stylesheets are applied in turn to the same all-tables XML, each writing one
            // fixed-name file under FrameWork\Data or FrameWork.
            string xslFileCS = templateDir + @"FrameWork\Data\DataProvider" + ".htm";
            string outputCode = xslt(xslFileCS, xmlTableList);
            Common.WriteFile(outputCode, string.Format(@"{0}\FrameWork\Data\DataProvider.cs", savePath));

            xslFileCS = templateDir + @"FrameWork\Data\AccessDataProvider" + ".htm";
            outputCode = xslt(xslFileCS, xmlTableList);
            Common.WriteFile(outputCode, string.Format(@"{0}\FrameWork\Data\AccessDataProvider.cs", savePath));

            xslFileCS = templateDir + @"FrameWork\Data\SqlDataProvider" + ".htm";
            outputCode = xslt(xslFileCS, xmlTableList);
            Common.WriteFile(outputCode, string.Format(@"{0}\FrameWork\Data\SqlDataProvider.cs", savePath));

            // The facade file name carries the namespace, for example a namespace "Shop" writes
            // FrameWork\BusinessFacadeShop.cs.
            xslFileCS = templateDir + @"FrameWork\BusinessFacade" + ".htm";
            outputCode = xslt(xslFileCS, xmlTableList);
            // The namespace is joined into the format string before string.Format runs, so it
            // becomes part of the pattern rather than a format argument.
            Common.WriteFile(outputCode, string.Format(@"{0}\FrameWork\BusinessFacade" + NameSpace + ".cs", savePath));
        }
        #endregion

        #region 生成WEB
        /// <summary>
        /// 生成WEB
        /// </summary>
        /// <param name="templateDir"></param>
        /// <param name="TableNets"></param>
        /// <param name="savePath"></param>
        private void BuildWeb(string templateDir, TableEntityNets TableNets, string savePath)
        {
            string xmlFileCS = "";
            string xslFileCS;
            string outputCode;

            // Each table is serialized once and the same XML is reused for every page template in
            // this pass.
            foreach (TableEntityNet TableNet in TableNets.TableNames)
            {
                xmlFileCS = Serialize<TableEntityNet>(TableNet);
                // Writes web.config into a folder named after the table code under FrameWork.Web,
                // for views as well as tables.
                xslFileCS = templateDir + @"FrameWorkWeb\Web" + ".htm";
                outputCode = xslt(xslFileCS, xmlFileCS);
                Common.WriteFile(outputCode, string.Format(@"{0}\FrameWork.Web\{1}\web.config", savePath, TableNet.TableCode));

                // Only real tables get the Manager pages; a view gets only web.config and the two
                // Default pages.
                if (!TableNet.IsView)
                {
                    xslFileCS = templateDir + @"FrameWorkWeb\Manageraspxcs" + ".htm";
                    outputCode = xslt(xslFileCS, xmlFileCS);
                    Common.WriteFile(outputCode, string.Format(@"{0}\FrameWork.Web\{1}\Manager.aspx.cs", savePath, TableNet.TableCode));

                    xslFileCS = templateDir + @"FrameWorkWeb\Manageraspx" + ".htm";
                    outputCode = xslt(xslFileCS, xmlFileCS);
                    Common.WriteFile(outputCode, string.Format(@"{0}\FrameWork.Web\{1}\Manager.aspx", savePath, TableNet.TableCode));
                }

                // The Default pages are written for every table and view, after the Manager pages
                // when those are made.
                xslFileCS = templateDir + @"FrameWorkWeb\Defaultaspxcs" + ".htm";
                outputCode = xslt(xslFileCS, xmlFileCS);
                Common.WriteFile(outputCode, string.Format(@"{0}\FrameWork.Web\{1}\Default.aspx.cs", savePath, TableNet.TableCode));

                xslFileCS = templateDir + @"FrameWorkWeb\Defaultaspx" + ".htm";
                outputCode = xslt(xslFileCS, xmlFileCS);
                Common.WriteFile(outputCode, string.Format(@"{0}\FrameWork.Web\{1}\Default.aspx", savePath, TableNet.TableCode));
            }
        }
        #endregion

        /// <summary>
        /// 主表数据
        /// </summary>
        public class TableEntitySql
        {
            /// <summary>
            /// XmlSerializer writes each public field as a child element of the same name, so these
            /// field names are the element names the stored-procedure stylesheet selects on;
            /// renaming one changes the XML the template sees.
            /// </summary>
            public string NameSpace;
            public string DateTime;
            public string TableName;
            public string TableCode;
            /// <summary>
            /// The full column list in table order; the three lists below are filtered from it and
            /// share its objects.
            /// </summary>
            public List<TableColumeToSql> TableColume;
            public List<TableColumeToSql> TableColumeToSql_NoIdentity;
            public List<TableColumeToSql> TableColumeToSql_Identity;
            public List<TableColumeToSql> TableColumeToSql_Key;
        }

        /// <summary>
        /// 主表数据
        /// </summary>
        public class TableEntityNet
        {
            /// <summary>
            /// Per-table record given to the Components and Web stylesheets, and, inside
            /// TableEntityNets, to the Data stylesheets; as with TableEntitySql, the field names
            /// are the XML element names the templates read.
            /// </summary>
            public string NameSpace;
            public string DateTime;
            public string TableName;
            public string TableCode;
            /// <summary>
            /// Lets the Web step and the stylesheets treat views differently from tables.
            /// </summary>
            public bool IsView;
            /// <summary>
            /// The .NET type name of the first identity column, or an empty string when there is
            /// none.
            /// </summary>
            public string ReturnType;
            public List<TableColumeToNet> TableColume;
            public List<TableColumeToNet> TableColumeKey;
            public List<TableColumeToNet> TableColumeIdentity;
            public List<TableColumeToNet> TableColumeNoIdentity;
        }

        /// <summary>
        /// Root record for the Data templates; it repeats the namespace and timestamp once for the
        /// whole run as well as inside each table record.
        /// </summary>
        public class TableEntityNets
        {
            public string NameSpace;
            public string DateTime;
            /// <summary>
            /// Created here, not left null, so ConvertToTableEntityNets can call Add at once.
            /// </summary>
            public List<TableEntityNet> TableNames = new List<TableEntityNet>();
        }

        #region 生成模版数据
        /// <summary>
        /// 生成模版数据
        /// </summary>
        /// <param name="lst">选择的数据</param>
        public TableEntityNets ConvertToTableEntityNets(List<TableEntity> lst)
        {
            // Fills one TableEntityNet per input table in input order, views included.
            TableEntityNets tableNets = new TableEntityNets();
            tableNets.NameSpace = NameSpace;
            // Taken once and copied into every table record, so all generated files from one run
            // share the same timestamp text.
            tableNets.DateTime = DateTime.Now.ToString();
            TableEntityNet tableNet;
            foreach (TableEntity Table in lst)
            {
                tableNet = new TableEntityNet();
                tableNet.DateTime = tableNets.DateTime;
                tableNet.NameSpace = tableNets.NameSpace;
                tableNet.TableName = Table.TableName;
                tableNet.TableCode = Table.TableCode;
                tableNet.IsView = Table.IsView;
                // Must come first, since ReturnType and the three lists below all read the
                // converted columns and their .NET types.
                tableNet.TableColume = ConvertToTableColumeToNet(Table.TableColume);
                // Reads NetColume_Type, which ConvertToTableColumeToNet has already replaced with
                // the .NET name, so an int identity gives "Int32", not "int".
                tableNet.ReturnType = GetIdentityType(tableNet.TableColume);
                // Holds every key column, but is left empty when the table's only key is its
                // identity column.
                tableNet.TableColumeKey = GetTableColumeToNet_Key(tableNet.TableColume);
                // For a view this takes its first column whatever its flags; for a table, every
                // identity column.
                tableNet.TableColumeIdentity = GetTableColumeToNet_Identity(tableNet.TableColume, Table.IsView);
                // Every column that is not an identity column, in table order; key columns that
                // are not identity columns stay in this list.
                tableNet.TableColumeNoIdentity = GetTableColumeToNet_NoIdentity(tableNet.TableColume);
                tableNets.TableNames.Add(tableNet);
            }
            return tableNets;
        }

        /// <summary>
        /// 获取主键类型1
        /// </summary>
        /// <param name="List"></param>
        /// <returns></returns>
        private string GetIdentityType(List<TableColumeToNet> List)
        {
            // Returns on the first identity column found; with no identity column the empty string
            // is returned, and a table with two identity columns reports only the first.
            string result = "";
            foreach (TableColumeToNet tc in List)
            {
                if (tc.Colume_Identity)
                {
                    result = tc.NetColume_Type;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// 获取自动增加列
        /// </summary>
        /// <param name="List"></param>
        /// <returns></returns>
        private List<TableColumeToNet> GetTableColumeToNet_Identity(List<TableColumeToNet> List, bool isView)
        {
            // Views are not expected to carry identity flags, so the first column stands in as the
            // row identifier.
            List<TableColumeToNet> li = new List<TableColumeToNet>();
            foreach (TableColumeToNet tc in List)
            {
                // The view test sits inside the loop, so a view with no columns returns an empty
                // list, and otherwise the loop stops after adding exactly one column.
                if (isView)
                {
                    li.Add(tc);
                    break;
                }
                if (tc.Colume_Identity)
                {
                    li.Add(tc);
                }
            }
            return li;
        }

        /// <summary>
        /// 获取主键列
        /// </summary>
        /// <param name="List"></param>
        /// <returns></returns>
        private List<TableColumeToNet> GetTableColumeToNet_Key(List<TableColumeToNet> List)
        {
            // Collects key columns in table order before applying the single-identity rule below.
            List<TableColumeToNet> li = new List<TableColumeToNet>();
            foreach (TableColumeToNet tc in List)
            {
                if (tc.Colume_IsKey)
                {
                    li.Add(tc);
                }
            }
            // A lone identity key is dropped because the identity list already carries it.
            // Example: keys {ID (identity)} give an empty list, keys {ID (identity), Code} keep
            // both, keys {Code} give [Code].
            if (li.Count == 1 && li[0].Colume_Identity)
            {
                li.Clear();
            }
            return li;
        }

        /// <summary>
        /// 获取非自动增加列
        /// </summary>
        /// <param name="List"></param>
        /// <returns></returns>
        private List<TableColumeToNet> GetTableColumeToNet_NoIdentity(List<TableColumeToNet> List)
        {
            // Keeps the original column order, which the templates rely on for parameter and field
            // order.
            List<TableColumeToNet> li = new List<TableColumeToNet>();
            foreach (TableColumeToNet tc in List)
            {
                if (!tc.Colume_Identity)
                {
                    li.Add(tc);
                }
            }
            return li;
        }

        /// <summary>
        /// 转成Net数据结构
        /// </summary>
        /// <param name="List"></param>
        /// <returns></returns>
        private List<TableColumeToNet> ConvertToTableColumeToNet(List<TableColume> List)
        {
            // Builds a new list of new column objects, so the raw TableEntity columns are left
            // unchanged by the conversion.
            List<TableColumeToNet> tcnet = new List<TableColumeToNet>();
            TableColumeToNet tcn;
            foreach (TableColume tc in List)
            {
                tcn = new TableColumeToNet();
                tcn.Colume_Code = tc.Colume_Code;
                tcn.Colume_DefaultValue = tc.Colume_DefaultValue;
                tcn.Colume_Identity = tc.Colume_Identity;
                tcn.Colume_IsKey = tc.Colume_IsKey;
                tcn.Colume_IsNullAble = tc.Colume_IsNullAble;
                // text and ntext lengths are replaced with their maxima in characters: 2147483647
                // (2^31 - 1) for text and 1073741823 (2^30 - 1) for ntext. This must happen before
                // ConvertToColumeToNet, which puts Colume_Length into the validator and sink text.
                if (tc.Colume_Type == "text")
                {
                    tcn.Colume_Length = "2147483647"; //2GB
                }
                else if (tc.Colume_Type == "ntext")
                {
                    tcn.Colume_Length = "1073741823";
                }
                else
                {
                    tcn.Colume_Length = tc.Colume_Length;
                }
                tcn.Colume_Name = tc.Colume_Name;
                tcn.Colume_Scale = tc.Colume_Scale;
                tcn.Colume_Type = tc.Colume_Type;
                // These three fields are only starting values; ConvertToColumeToNet overwrites all
                // three for every column, including unlisted types.
                tcn.NetColume_DefaultValue = "";
                tcn.NetColume_SqlDbType = tc.Colume_Type;
                tcn.NetColume_Type = tc.Colume_Type;
                // Fills in the .NET type, provider type names, default literal, validator titles
                // and code snippets on tcn itself, changing it in place.
                ConvertToColumeToNet(tcn);
                // Only String columns get a trim call for the templates to append; the field is
                // not set for other types.
                if (tcn.NetColume_Type == "String")
                {
                    tcn.NetColume_StringTrim = ".Trim()";
                }
                tcnet.Add(tcn);
            }
            return tcnet;
        }

        /// <summary>
        /// Sql转换到Net中
        /// </summary>
        /// <param name="tc">转换数据</param>
        private void ConvertToColumeToNet(TableColumeToNet tc)
        {
            // Starts from the SQL type name, so a type not matched by the switch keeps that raw
            // name as its .NET type and gets empty strings for every snippet.
            string NetType = tc.Colume_Type;
            // The default is the C# literal of an empty string, two quote characters, to be
            // written into generated code; the switch replaces it for non-string types.
            string DefaultValue = "\"\""; //默认值
            string SqlDbType = "";
            string OleDbType = "";
            string OracleDbType = "";
            string TitleValidator = "";
            string TitleValidatorSearch = "";
            string DefaultCsSink = "";
            string DefaultCsSearch = "";
            string ManagerCsSink = "";
            // Builds the C# text of a search filter for the generated page. Doubled braces survive
            // string.Format as single ones, so for a column coded Name the output is an if test on
            // Name_Value that calls sb.AppendFormat(" AND Name like '%{0}%' ",
            // Common.inSQL(Name_Value)), which the generated page fills at run time.
            string SearchLike = string.Format("\r\nif ({0}_Value != string.Empty)\r\n{{\r\n    sb.AppendFormat(\" AND {0} like '%{{0}}%' \", Common.inSQL({0}_Value));\r\n}}", tc.Colume_Code);
            // The same pattern as an equality test through Convert.ToInt32. It is used only by
            // bit, int, smallint and tinyint, and the identity sink at the end of this method
            // relies on that to pick the Int data type.
            string SearchEqual = string.Format("\r\nif ({0}_Value != string.Empty)\r\n{{\r\n    sb.AppendFormat(\" AND {0} = {{0}} \", Convert.ToInt32({0}_Value));\r\n}}", tc.Colume_Code);
            // Cases match the type name exactly, so lower-case SQL Server names are expected; any
            // other spelling falls through to the defaults set above.
            switch (tc.Colume_Type)
            {
                case "bit": //布尔
                    {
                        DefaultValue = "false";
                        NetType = "Boolean";
                        SqlDbType = "Bit";
                        OleDbType = "Boolean";
                        OracleDbType = "Int32";
                        // The trailing "!" is added only for NOT NULL columns. For a non-nullable
                        // column named 状态 this gives title="请输入状态~1f:int!".
                        TitleValidator = string.Format("title=\"请输入{0}~1f:int{1}\"", tc.Colume_Name, tc.Colume_IsNullAble ? "" : "!");

                        // The search form never requires input, so every "!" is stripped from the
                        // title used there.
                        TitleValidatorSearch = TitleValidator.Replace("!", "");
                        // The search-page reader always takes the value as a string with the
                        // required flag 0, and SearchEqual converts it to a number only when it is
                        // not empty.
                        DefaultCsSink = string.Format(@"string {0}_Value = (string)Common.sink({0}_Input.UniqueID, MethodType.Post, {1}, 0, DataType.Str);", tc.Colume_Code, tc.Colume_Length);
                        DefaultCsSearch = SearchEqual;

                        // The manager page reads the posted value as an int with the required flag
                        // set to 1 for a NOT NULL column and 0 otherwise.
                        ManagerCsSink = string.Format(@"int {0}_Value = (int)Common.sink({0}_Input.UniqueID, MethodType.Post, {1}, {2}, DataType.Int);", tc.Colume_Code, tc.Colume_Length, tc.Colume_IsNullAble ? 0 : 1);
                        break;
                    }
                case "int": //整数
                    {
                        DefaultValue = "0";
                        NetType = "Int32";
                        SqlDbType = "Int";
                        OleDbType = "Integer";
                        OracleDbType = "Int32";
                        // The int, smallint and tinyint cases differ only in the type names and
                        // the upper bound written into the validator title.
                        TitleValidator = string.Format("title=\"请输入{0}~2147483648:int{1}\"", tc.Colume_Name, tc.Colume_IsNullAble ? "" : "!");

                        TitleValidatorSearch = TitleValidator.Replace("!", "");
                        DefaultCsSink = string.Format(@"string {0}_Value = (string)Common.sink({0}_Input.UniqueID, MethodType.Post, {1}, 0, DataType.Str);", tc.Colume_Code, tc.Colume_Length);
                        DefaultCsSearch = SearchEqual;

                        ManagerCsSink = string.Format(@"int {0}_Value = (int)Common.sink({0}_Input.UniqueID, MethodType.Post, {1}, {2}, DataType.Int);", tc.Colume_Code, tc.Colume_Length, tc.Colume_IsNullAble ? 0 : 1);
                        break;
                    }
                case "smallint": //小整数
                    {
                        DefaultValue = "0";
                        NetType = "Int16";
                        SqlDbType = "SmallInt";
                        OleDbType = "SmallInt";
                        OracleDbType = "Int16";
                        TitleValidator = string.Format("title=\"请输入{0}~32767:int{1}\"", tc.Colume_Name, tc.Colume_IsNullAble ? "" : "!");

                        TitleValidatorSearch = TitleValidator.Replace("!", "");
                        DefaultCsSink = string.Format(@"string {0}_Value = (string)Common.sink({0}_Input.UniqueID, MethodType.Post, {1}, 0, DataType.Str);", tc.Colume_Code, tc.Colume_Length);
                        DefaultCsSearch = SearchEqual;

                        ManagerCsSink = string.Format(@"int {0}_Value = (int)Common.sink({0}_Input.UniqueID, MethodType.Post, {1}, {2}, DataType.Int);", tc.Colume_Code, tc.Colume_Length, tc.Colume_IsNullAble ? 0 : 1);
                        break;
                    }
                case "tinyint": //字节
                    {
                        DefaultValue = "0";
                        NetType = "Byte";
                        SqlDbType = "TinyInt";
                        OleDbType = "TinyInt";
                        OracleDbType = "SByte";
                        TitleValidator = string.Format("title=\"请输入{0}~255:int{1}\"", tc.Colume_Name, tc.Colume_IsNullAble ? "" : "!");

                        TitleValidatorSearch = TitleValidator.Replace("!", "");
                        DefaultCsSink = string.Format(@"string {0}_Value = (string)Common.sink({0}_Input.UniqueID, MethodType.Post, {1}, 0, DataType.Str);", tc.Colume_Code, tc.Colume_Length);
                        DefaultCsSearch = SearchEqual;

                        ManagerCsSink = string.Format(@"int {0}_Value = (int)Common.sink({0}_Input.UniqueID, MethodType.Post, {1}, {2}, DataType.Int);", tc.Colume_Code, tc.Colume_Length, tc.Colume_IsNullAble ? 0 : 1);
                        break;
                    }
                case "numeric": //小数
                    {
                        // Scale is compared as text, so only exactly "0" selects the whole-number
                        // branch; any other text, such as "2", is passed to Convert.ToInt32 and
                        // BuildZero.
                        if (tc.Colume_Scale != "0")
                        {
                            // The default literal is "0.", then BuildZero's text for the scale,
                            // then the f suffix.
                            DefaultValue = String.Format("0.{0}f", Common.BuildZero(Convert.ToInt32(tc.Colume_Scale)));
                            TitleValidator = string.Format("title=\"请输入{0}~float{1}\"", tc.Colume_Name, tc.Colume_IsNullAble ? "" : "!");
                            ManagerCsSink = string.Format(@"double {0}_Value = (double)Common.sink({0}_Input.UniqueID, MethodType.Post, {1}, {2}, DataType.Double);", tc.Colume_Code, tc.Colume_Length, tc.Colume_IsNullAble ? 0 : 1);
                        }
                        else
                        {
                            DefaultValue = "0";
                            TitleValidator = string.Format("title=\"请输入{0}~9223372036854775807:int{1}\"", tc.Colume_Name, tc.Colume_IsNullAble ? "" : "!");
                            ManagerCsSink = string.Format(@"Int64 {0}_Value = (Int64)Common.sink({0}_Input.UniqueID, MethodType.Post, {1}, {2}, DataType.Long);", tc.Colume_Code, tc.Colume_Length, tc.Colume_IsNullAble ? 0 : 1);
                        }
                        TitleValidatorSearch = TitleValidator.Replace("!", "");
                        // An identity numeric column is mapped to Int64 and BigInt whatever its
                        // scale, while other columns get Double when they have a scale and Decimal
                        // when they do not.
                        if (!tc.Colume_Identity)
                        {
                            if (tc.Colume_Scale != "0")
                            {
                                NetType = "Double";
                            }
                            else
                            {
                                NetType = "Decimal";
                            }
                            SqlDbType = "Decimal";
                            OleDbType = "Decimal";
                            OracleDbType = "Double";
                        }
                        else
                        {
                            NetType = "Int64";
                            SqlDbType = "BigInt";
                            OleDbType = "BigInt";
                            OracleDbType = "Number";
                        }
                        break;
                    }
                // Handled exactly like numeric, branch for branch.
                case "decimal": //小数
                    {
                        if (tc.Colume_Scale != "0")
                        {
                            DefaultValue = String.Format("0.{0}f", Common.BuildZero(Convert.ToInt32(tc.Colume_Scale)));
                            TitleValidator = string.Format("title=\"请输入{0}~float{1}\"", tc.Colume_Name, tc.Colume_IsNullAble ? "" : "!");
                            ManagerCsSink = string.Format(@"double {0}_Value = (double)Common.sink({0}_Input.UniqueID, MethodType.Post, {1}, {2}, DataType.Double);", tc.Colume_Code, tc.Colume_Length, tc.Colume_IsNullAble ? 0 : 1);
                        }
                        else
                        {
                            DefaultValue = "0";
                            TitleValidator = string.Format("title=\"请输入{0}~9223372036854775807:int{1}\"", tc.Colume_Name, tc.Colume_IsNullAble ? "" : "!");
                            ManagerCsSink = string.Format(@"Int64 {0}_Value = (Int64)Common.sink({0}_Input.UniqueID, MethodType.Post, {1}, {2}, DataType.Long);", tc.Colume_Code, tc.Colume_Length, tc.Colume_IsNullAble ? 0 : 1);
                        }
                        TitleValidatorSearch = TitleValidator.Replace("!", "");
                        if (!tc.Colume_Identity)
                        {
                            if (tc.Colume_Scale != "0")
                            {
                                NetType = "Double";
                            }
                            else
                            {
                                NetType = "Decimal";
                            }
                            SqlDbType = "Decimal";
                            OleDbType = "Decimal";
                            OracleDbType = "Double";
                        }
                        else
                        {
                            NetType = "Int64";
                            SqlDbType = "BigInt";
                            OleDbType = "BigInt";
                            OracleDbType = "Number";
                        }
                        break;
                    }
                // The money types always map to Double; scale only changes the default literal.
                // Like the float, real, date, binary and bigint cases, no search-page sink or
                // search snippet is set, so those stay empty.
                case "money": //货币
                    {
                        if (tc.Colume_Scale != "0")
                        {
                            DefaultValue = String.Format("0.{0}f", Common.BuildZero(Convert.ToInt32(tc.Colume_Scale)));
                        }
                        else
                        {
                            DefaultValue = "0";
                        }
                        NetType = "Double";
                        SqlDbType = "Money";
                        OleDbType = "Currency";
                        OracleDbType = "Double";
                        TitleValidator = string.Format("title=\"请输入{0}~float{1}\"", tc.Colume_Name, tc.Colume_IsNullAble ? "" : "!");

                        TitleValidatorSearch = TitleValidator.Replace("!", "");
                        ManagerCsSink = string.Format(@"double {0}_Value = (double)Common.sink({0}_Input.UniqueID, MethodType.Post, {1}, {2}, DataType.Double);", tc.Colume_Code, tc.Colume_Length, tc.Colume_IsNullAble ? 0 : 1);
                        break;
                    }
                case "smallmoney": //小货币
                    {
                        if (tc.Colume_Scale != "0")
                        {
                            DefaultValue = String.Format("0.{0}f", Common.BuildZero(Convert.ToInt32(tc.Colume_Scale)));
                        }
                        else
                        {
                            DefaultValue = "0";
                        }
                        NetType = "Double";
                        SqlDbType = "Money";
                        OleDbType = "Currency";
                        OracleDbType = "Double";
                        TitleValidator = string.Format("title=\"请输入{0}~float{1}\"", tc.Colume_Name, tc.Colume_IsNullAble ? "" : "!");

                        TitleValidatorSearch = TitleValidator.Replace("!", "");
                        ManagerCsSink = string.Format(@"double {0}_Value = (double)Common.sink({0}_Input.UniqueID, MethodType.Post, {1}, {2}, DataType.Double);", tc.Colume_Code, tc.Colume_Length, tc.Colume_IsNullAble ? 0 : 1);
                        break;
                    }
                case "float": //浮点
                    {
                        if (tc.Colume_Scale != "0")
                        {
                            DefaultValue = String.Format("0.{0}f", Common.BuildZero(Convert.ToInt32(tc.Colume_Scale)));
                        }
                        else
                        {
                            DefaultValue = "0";
                        }
                        NetType = "Double";
                        SqlDbType = "Float";
                        OleDbType = "Double";
                        OracleDbType = "Double";
                        TitleValidator = string.Format("title=\"请输入{0}~float{1}\"", tc.Colume_Name, tc.Colume_IsNullAble ? "" : "!");

                        TitleValidatorSearch = TitleValidator.Replace("!", "");
                        ManagerCsSink = string.Format(@"double {0}_Value = (double)Common.sink({0}_Input.UniqueID, MethodType.Post, {1}, {2}, DataType.Double);", tc.Colume_Code, tc.Colume_Length, tc.Colume_IsNullAble ? 0 : 1);
                        break;
                    }
                case "real": //实数
                    {
                        if (tc.Colume_Scale != "0")
                        {
                            DefaultValue = String.Format("0.{0}f", Common.BuildZero(Convert.ToInt32(tc.Colume_Scale)));
                        }
                        else
                        {
                            DefaultValue = "0";
                        }
                        NetType = "Single";
                        SqlDbType = "Real";
                        OleDbType = "Single";
                        OracleDbType = "Double";
                        TitleValidator = string.Format("title=\"请输入{0}~float{1}\"", tc.Colume_Name, tc.Colume_IsNullAble ? "" : "!");

                        TitleValidatorSearch = TitleValidator.Replace("!", "");
                        ManagerCsSink = string.Format(@"double {0}_Value = (double)Common.sink({0}_Input.UniqueID, MethodType.Post, {1}, {2}, DataType.Double);", tc.Colume_Code, tc.Colume_Length, tc.Colume_IsNullAble ? 0 : 1);
                        break;
                    }
                case "datetime": //时间
                    {
                        // The default is the expression DateTime.Now, written into generated code
                        // rather than a fixed value.
                        DefaultValue = "DateTime.Now";
                        NetType = "DateTime";
                        SqlDbType = "DateTime";
                        OleDbType = "Date";
                        OracleDbType = "DateTime";
                        TitleValidator = string.Format("title=\"请输入{0}~datetime{1}\"", tc.Colume_Name, tc.Colume_IsNullAble ? "" : "!");

                        TitleValidatorSearch = TitleValidator.Replace("!", "");
                        // The length passed to the sink is a fixed 20 rather than the column
                        // length.
                        ManagerCsSink = string.Format(@"DateTime {0}_Value = (DateTime)Common.sink({0}_Input.UniqueID, MethodType.Post, {1}, {2}, DataType.Dat);", tc.Colume_Code, 20, tc.Colume_IsNullAble ? 0 : 1);
                        break;
                    }
                case "smalldatetime": //小时间
                    {
                        DefaultValue = "DateTime.Now";
                        NetType = "DateTime";
                        SqlDbType = "SmallDateTime";
                        OleDbType = "Date";
                        OracleDbType = "DateTime";
                        TitleValidator = string.Format("title=\"请输入{0}~date{1}\"", tc.Colume_Name, tc.Colume_IsNullAble ? "" : "!");

                        TitleValidatorSearch = TitleValidator.Replace("!", "");
                        ManagerCsSink = string.Format(@"DateTime {0}_Value = (DateTime)Common.sink({0}_Input.UniqueID, MethodType.Post, {1}, {2}, DataType.Dat);", tc.Colume_Code, 20, tc.Colume_IsNullAble ? 0 : 1);
                        break;
                    }
                // For character types the title holds the column length and then ":" plus "!" when
                // required. A NOT NULL varchar(50) named 名称 gives title="请输入名称~50:!".
                case "char": //字符
                    {
                        NetType = "String";
                        SqlDbType = "Char";
                        OleDbType = "Char";
                        OracleDbType = "Char";
                        TitleValidator = string.Format("title=\"请输入{0}~{1}:{2}\"", tc.Colume_Name, tc.Colume_Length, tc.Colume_IsNullAble ? "" : "!");

                        TitleValidatorSearch = TitleValidator.Replace("!", "");
                        DefaultCsSink = string.Format(@"string {0}_Value = (string)Common.sink({0}_Input.UniqueID, MethodType.Post, {1}, 0, DataType.Str);", tc.Colume_Code, tc.Colume_Length);
                        // Character columns are searched with the LIKE pattern, not with the
                        // numeric equality test.
                        DefaultCsSearch = SearchLike;
                        ManagerCsSink = string.Format(@"string {0}_Value = (string)Common.sink({0}_Input.UniqueID, MethodType.Post, {1}, {2}, DataType.Str);", tc.Colume_Code, tc.Colume_Length, tc.Colume_IsNullAble ? 0 : 1);
                        break;
                    }
                case "varchar": //字符
                    {
                        NetType = "String";
                        SqlDbType = "VarChar";
                        OleDbType = "VarChar";
                        OracleDbType = "VarChar";
                        TitleValidator = string.Format("title=\"请输入{0}~{1}:{2}\"", tc.Colume_Name, tc.Colume_Length, tc.Colume_IsNullAble ? "" : "!");

                        TitleValidatorSearch = TitleValidator.Replace("!", "");
                        DefaultCsSink = string.Format(@"string {0}_Value = (string)Common.sink({0}_Input.UniqueID, MethodType.Post, {1}, 0, DataType.Str);", tc.Colume_Code, tc.Colume_Length);
                        DefaultCsSearch = SearchLike;
                        ManagerCsSink = string.Format(@"string {0}_Value = (string)Common.sink({0}_Input.UniqueID, MethodType.Post, {1}, {2}, DataType.Str);", tc.Colume_Code, tc.Colume_Length, tc.Colume_IsNullAble ? 0 : 1);
                        break;
                    }
                // For text columns, Colume_Length already holds 2147483647, so that value appears
                // in the title and both sinks.
                case "text": //字符
                    {
                        NetType = "String";
                        SqlDbType = "Text";
                        OleDbType = "LongVarChar";
                        OracleDbType = "LongVarChar";
                        TitleValidator = string.Format("title=\"请输入{0}~{1}:{2}\"", tc.Colume_Name, tc.Colume_Length, tc.Colume_IsNullAble ? "" : "!");

                        TitleValidatorSearch = TitleValidator.Replace("!", "");
                        DefaultCsSink = string.Format(@"string {0}_Value = (string)Common.sink({0}_Input.UniqueID, MethodType.Post, {1}, 0, DataType.Str);", tc.Colume_Code, tc.Colume_Length);
                        DefaultCsSearch = SearchLike;
                        ManagerCsSink = string.Format(@"string {0}_Value = (string)Common.sink({0}_Input.UniqueID, MethodType.Post, {1}, {2}, DataType.Str);", tc.Colume_Code, tc.Colume_Length, tc.Colume_IsNullAble ? 0 : 1);
                        break;
                    }
                case "nchar": //字符
                    {
                        NetType = "String";
                        SqlDbType = "NChar";
                        OleDbType = "WChar";
                        OracleDbType = "NChar";
                        TitleValidator = string.Format("title=\"请输入{0}~{1}:{2}\"", tc.Colume_Name, tc.Colume_Length, tc.Colume_IsNullAble ? "" : "!");

                        TitleValidatorSearch = TitleValidator.Replace("!", "");
                        DefaultCsSink = string.Format(@"string {0}_Value = (string)Common.sink({0}_Input.UniqueID, MethodType.Post, {1}, 0, DataType.Str);", tc.Colume_Code, tc.Colume_Length);
                        DefaultCsSearch = SearchLike;
                        ManagerCsSink = string.Format(@"string {0}_Value = (string)Common.sink({0}_Input.UniqueID, MethodType.Post, {1}, {2}, DataType.Str);", tc.Colume_Code, tc.Colume_Length, tc.Colume_IsNullAble ? 0 : 1);
                        break;
                    }
                case "nvarchar": //字符
                    {
                        NetType = "String";
                        SqlDbType = "NVarChar";
                        OleDbType = "VarWChar";
                        OracleDbType = "NVarChar";
                        TitleValidator = string.Format("title=\"请输入{0}~{1}:{2}\"", tc.Colume_Name, tc.Colume_Length, tc.Colume_IsNullAble ? "" : "!");

                        TitleValidatorSearch = TitleValidator.Replace("!", "");
                        DefaultCsSink = string.Format(@"string {0}_Value = (string)Common.sink({0}_Input.UniqueID, MethodType.Post, {1}, 0, DataType.Str);", tc.Colume_Code, tc.Colume_Length);
                        DefaultCsSearch = SearchLike;
                        ManagerCsSink = string.Format(@"string {0}_Value = (string)Common.sink({0}_Input.UniqueID, MethodType.Post, {1}, {2}, DataType.Str);", tc.Colume_Code, tc.Colume_Length, tc.Colume_IsNullAble ? 0 : 1);
                        break;
                    }
                case "ntext": //字符
                    {
                        NetType = "String";
                        SqlDbType = "NText";
                        OleDbType = "LongVarWChar";
                        OracleDbType = "LongVarChar";
                        TitleValidator = string.Format("title=\"请输入{0}~{1}:{2}\"", tc.Colume_Name, tc.Colume_Length, tc.Colume_IsNullAble ? "" : "!");

                        TitleValidatorSearch = TitleValidator.Replace("!", "");
                        DefaultCsSink = string.Format(@"string {0}_Value = (string)Common.sink({0}_Input.UniqueID, MethodType.Post, {1}, 0, DataType.Str);", tc.Colume_Code, tc.Colume_Length);
                        DefaultCsSearch = SearchLike;
                        ManagerCsSink = string.Format(@"string {0}_Value = (string)Common.sink({0}_Input.UniqueID, MethodType.Post, {1}, {2}, DataType.Str);", tc.Colume_Code, tc.Colume_Length, tc.Colume_IsNullAble ? 0 : 1);
                        break;
                    }
                // Binary types get a null default and provider type names, but no validator title
                // and no sinks, so every snippet stays empty.
                case "binary":
                    {
                        DefaultValue = "null";
                        NetType = "Byte[]";
                        SqlDbType = "Binary";
                        OleDbType = "Binary";
                        OracleDbType = "Raw";
                        break;
                    }
                case "varbinary":
                    {
                        DefaultValue = "null";
                        NetType = "Byte[]";
                        SqlDbType = "VarBinary";
                        OleDbType = "VarBinary";
                        OracleDbType = "Raw";
                        break;
                    }
                case "image":
                    {
                        DefaultValue = "null";
                        NetType = "Byte[]";
                        SqlDbType = "Image";
                        OleDbType = "LongVarBinary";
                        OracleDbType = "LongRaw";
                        break;
                    }
                // bigint gets a Long manager sink and a validator title but no search snippet, so
                // it cannot be searched on the Default page.
                case "bigint":
                    {
                        DefaultValue = "0";
                        NetType = "Int64";
                        SqlDbType = "BigInt";
                        OleDbType = "BigInt";
                        OracleDbType = "Number";
                        TitleValidator = string.Format("title=\"请输入{0}~9223372036854775807:int{1}\"", tc.Colume_Name, tc.Colume_IsNullAble ? "" : "!");

                        TitleValidatorSearch = TitleValidator.Replace("!", "");
                        ManagerCsSink = string.Format(@"Int64 {0}_Value = (Int64)Common.sink({0}_Input.UniqueID, MethodType.Post, {1}, {2}, DataType.Long);", tc.Colume_Code, tc.Colume_Length, tc.Colume_IsNullAble ? 0 : 1);
                        break;
                    }
            }

            // All results are written back to the same column object in one place, so a case that
            // leaves a variable unset passes on the starting value from the top of the method.
            tc.NetColume_Type = NetType;
            tc.NetColume_DefaultValue = DefaultValue;
            tc.NetColume_SqlDbType = SqlDbType;
            tc.NetColume_OleDbType = OleDbType;
            tc.NetColume_OracleDbType = OracleDbType;
            tc.ScriptCheckTitle = TitleValidator;
            tc.ScriptCheckTitleSearch = TitleValidatorSearch;
            tc.DefaultCsSink = DefaultCsSink;
            tc.DefaultCsSearch = DefaultCsSearch;
            tc.ManagerCsSink = ManagerCsSink;
            // The identity column's manager sink is replaced: the generated page reads the row id
            // from the IDX query-string value instead of a posted field.
            if (tc.Colume_Identity)
            {
                // For an int identity coded ID with length 4 this gives: Int32 IDX =
                // (Int32)Common.sink("IDX", MethodType.Get, 4, 0, DataType.Int); a bigint identity
                // gets DataType.Long.
                tc.ManagerCsSink = string.Format(@"{0} IDX = ({0})Common.sink(""IDX"", MethodType.Get, {1}, 0, DataType.{2});", tc.NetColume_Type, tc.Colume_Length, DefaultCsSearch == SearchEqual ? "Int" : "Long");
            }

            // Byte arrays use a cast in the generated code, since the rest are built by joining
            // the type name onto Convert.To.
            if (tc.NetColume_Type == "Byte[]")
            {
                tc.Netcolume_ConvertString = "(Byte[])";
            }
            else
            {
                // For example Int32 gives "Convert.ToInt32" and DateTime gives
                // "Convert.ToDateTime"; an unlisted SQL type gives Convert.To followed by its raw
                // name.
                tc.Netcolume_ConvertString = "Convert.To" + tc.NetColume_Type;
            }
        }
        #endregion

        /// <summary>
        /// 转成Sql数据结构
        /// </summary>
        /// <param name="List"></param>
        /// <returns></returns>
        private List<TableColumeToSql> ConvertToTableColumeToSql(List<TableColume> List)
        {
            // Unlike the .NET conversion, lengths are copied unchanged here, so text and ntext
            // keep the length the metadata gives.
            List<TableColumeToSql> tcsql = new List<TableColumeToSql>();
            TableColumeToSql tcs;
            foreach (TableColume tc in List)
            {
                tcs = new TableColumeToSql();
                tcs.Colume_Code = tc.Colume_Code;
                tcs.Colume_DefaultValue = tc.Colume_DefaultValue;
                tcs.Colume_Identity = tc.Colume_Identity;
                tcs.Colume_IsKey = tc.Colume_IsKey;
                tcs.Colume_IsNullAble = tc.Colume_IsNullAble;
                tcs.Colume_Length = tc.Colume_Length;
                tcs.Colume_Name = tc.Colume_Name;
                tcs.Colume_Scale = tc.Colume_Scale;
                tcs.Colume_Type = tc.Colume_Type;
                // Both SQL fields are set again by ConvertToColumeToSql for every column.
                tcs.SqlColume_DefaultValue = "";
                tcs.SqlColume_Type = "";
                ConvertToColumeToSql(tcs);
                tcsql.Add(tcs);
            }
            return tcsql;
        }

        /// <summary>
        /// Sql数据转换
        /// </summary>
        /// <param name="tc">数据</param>
        private void ConvertToColumeToSql(TableColumeToSql tc)
        {
            // Types with no size suffix, and types the switch does not list, keep their plain name
            // as the SQL type text.
            string ColumeType = tc.Colume_Type;
            // Two single quotes make an empty string literal in T-SQL, the default for character
            // types and for any type not listed below.
            string defaultvalue = "''";
            switch (tc.Colume_Type)
            {
                case "bit":
                    {
                        defaultvalue = "0";
                        break;
                    }
                case "int":
                    {
                        defaultvalue = "0";
                        break;
                    }
                case "smallint":
                    {
                        defaultvalue = "0";
                        break;
                    }
                case "tinyint":
                    {
                        defaultvalue = "0";
                        break;
                    }
                case "numeric":
                    {
                        defaultvalue = "0";
                        // Precision and scale are written into the type, for example length 18 and
                        // scale 2 give "numeric (18,2)"; decimal columns are written as numeric
                        // too.
                        ColumeType = string.Format("numeric ({0},{1})", tc.Colume_Length, tc.Colume_Scale);
                        break;
                    }
                case "decimal":
                    {
                        defaultvalue = "0";
                        ColumeType = string.Format("numeric ({0},{1})", tc.Colume_Length, tc.Colume_Scale);
                        break;
                    }
                case "money":
                    {
                        defaultvalue = "0";
                        break;
                    }
                case "smallmoney":
                    {
                        defaultvalue = "0";
                        break;
                    }
                case "float":
                    {
                        defaultvalue = "0";
                        break;
                    }
                case "real":
                    {
                        defaultvalue = "0";
                        break;
                    }
                case "datetime":
                    {
                        // The default is written as the bare function name with no parentheses.
                        defaultvalue = "getdate";
                        break;
                    }
                case "smalldatetime":
                    {
                        defaultvalue = "getdate";
                        break;
                    }
                case "char": // 字符
                    {
                        // Adds the length in parentheses, for example a varchar of length 50
                        // becomes "varchar(50)"; text, ntext and image get no suffix.
                        ColumeType = string.Format("{0}({1})", tc.Colume_Type, tc.Colume_Length);
                        break;
                    }
                case "varchar": // 字符
                    {
                        ColumeType = string.Format("{0}({1})", tc.Colume_Type, tc.Colume_Length);
                        break;
                    }
                case "nchar": // 字符
                    {
                        ColumeType = string.Format("{0}({1})", tc.Colume_Type, tc.Colume_Length);
                        break;
                    }
                case "nvarchar": // 字符
                    {
                        ColumeType = string.Format("{0}({1})", tc.Colume_Type, tc.Colume_Length);
                        break;
                    }
                // Sized binary types get the length suffix, and image does not; all three get a
                // null default.
                case "binary":
                    {
                        defaultvalue = "null";
                        ColumeType = string.Format("{0}({1})", tc.Colume_Type, tc.Colume_Length);
                        break;
                    }
                case "varbinary":
                    {
                        defaultvalue = "null";
                        ColumeType = string.Format("{0}({1})", tc.Colume_Type, tc.Colume_Length);
                        break;
                    }
                case "image":
                    {
                        defaultvalue = "null";
                        break;
                    }
                case "bigint":
                    {
                        defaultvalue = "0";
                        break;
                    }
            }
            // The computed values are written back onto the same object, which the three filtered
            // lists of the table also share.
            tc.SqlColume_Type = ColumeType;
            tc.SqlColume_DefaultValue = defaultvalue;
        }

        /// <summary>
        /// Same rule as GetTableColumeToNet_Key: all key columns, except that a single identity key
        /// gives an empty list.
        /// </summary>
        private List<TableColumeToSql> TableColumeToSql_Key(List<TableColumeToSql> List)
        {
            List<TableColumeToSql> li = new List<TableColumeToSql>();
            foreach (TableColumeToSql tc in List)
            {
                if (tc.Colume_IsKey)
                {
                    li.Add(tc);
                }
            }
            if (li.Count == 1 && li[0].Colume_Identity)
            {
                li.Clear();
            }
            return li;
        }

        /// <summary>
        /// Every identity column; there is no view case here because BuildStoreProcedure has
        /// already skipped views.
        /// </summary>
        private List<TableColumeToSql> TableColumeToSql_Identity(List<TableColumeToSql> List)
        {
            List<TableColumeToSql> li = new List<TableColumeToSql>();
            foreach (TableColumeToSql tc in List)
            {
                if (tc.Colume_Identity)
                {
                    li.Add(tc);
                }
            }
            return li;
        }

        /// <summary>
        /// All non-identity columns in table order.
        /// </summary>
        private List<TableColumeToSql> TableColumeToSql_NoIdentity(List<TableColumeToSql> List)
        {
            List<TableColumeToSql> li = new List<TableColumeToSql>();
            foreach (TableColumeToSql tc in List)
            {
                if (!tc.Colume_Identity)
                {
                    li.Add(tc);
                }
            }
            return li;
        }

        /// <summary>
        /// 序列化数据
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <returns></returns>
        private string Serialize<T>(T t)
        {
            using (StringWriter sw = new StringWriter())
            {
                // Uses the runtime type of t, so a derived object would serialize with its own
                // members. Since the writer is a StringWriter, the XML declaration names UTF-16,
                // which LoadXml accepts as the text is already a string.
                XmlSerializer serializer = new XmlSerializer(t.GetType());
                serializer.Serialize(sw, t);
                return sw.ToString();
            }
        }

        /// <summary>
        /// 写文件
        /// </summary>
        /// <param name="xsl_name">模板文件</param>
        /// <param name="xml_text">写入数据</param>
        private string xslt(string xsl_name, string xml_text)
        {
            // The result goes into memory, and the caller decides which file to write it to.
            StringWriter sw = new StringWriter();

            XmlDocument xmldoc = new XmlDocument();
            // Parses the serialized record into a document so it can be passed to the transform as
            // input.
            xmldoc.LoadXml(xml_text);
            XslCompiledTransform resulttransform = new XslCompiledTransform();

            // The template file is an XSLT stylesheet despite its .htm extension; it is loaded and
            // compiled again on every call, including once per table for the per-table templates.
            resulttransform.Load(xsl_name);
            // No parameters or extension objects are passed, so the stylesheet sees only the
            // serialized record.
            resulttransform.Transform(xmldoc, null, sw);

            return sw.ToString();
        }

        /// <summary>
        /// Writes a minimal XML file holding the current namespace in a NameSpace element under
        /// root, in the shape InitConfig reads back.
        /// </summary>
        private void SaveInitConfig()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(@"<?xml version=""1.0"" encoding=""utf-8"" ?>");
            sb.Append(@"<root>");
            // The namespace text is inserted as-is, with no XML escaping.
            sb.AppendFormat(@"<NameSpace>{0}</NameSpace>", NameSpace);
            sb.Append(@"</root>");

            Common.WriteFile(sb.ToString(), InitPath);
        }

        /// <summary>
        /// Settings file kept in the application base directory, shared by every run of this
        /// engine.
        /// </summary>
        private string InitPath
        {
            get
            {
                return AppDomain.CurrentDomain.BaseDirectory + @"\DDBuildFrameWorkTemplateEngine.xml";
            }
        }

        /// <summary>
        /// Reads back the namespace written by SaveInitConfig; when the file is absent, NameSpace
        /// is left unchanged and the prompt in BuildFile shows that value.
        /// </summary>
        private void InitConfig()
        {
            FileInfo MakeCodePreTemplateFile = new FileInfo(InitPath);
            if (MakeCodePreTemplateFile.Exists)
            {
                DataSet ds = new DataSet();
                // DataSet schema inference turns root into a table named "root" with a NameSpace
                // column, because root has a simple child element, and the file yields one row.
                ds.ReadXml(InitPath);
                // Takes the first row only; any further rows are ignored.
                NameSpace = ds.Tables["root"].DefaultView[0]["NameSpace"].ToString();

                ds.Clear();
                ds.Dispose();
            }
        }
    }
}
