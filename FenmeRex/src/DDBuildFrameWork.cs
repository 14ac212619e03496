/*
 * Generates SQL scripts, entity classes, data-provider classes and web pages for a list of
 * database tables by filling StringTemplate templates from a folder chosen through
 * Common.TemplateList. BuildFile asks the user for a namespace and stores it in a field that every
 * builder reads. It then runs the stored-procedure builder, the entity builder and the
 * data-provider builder in that order, and the data-provider builder also runs the web-page
 * builder. Each table's raw columns are converted twice: once into .NET-facing records with type
 * names, default-value text and generated C# snippets, and once into SQL-facing records with
 * declared types and defaults. Each builder fetches its templates once and reuses them, so
 * attributes are cleared after every render.
 */
#region

using System;
using System.Collections.Generic;
using System.Text;
using FenmeRex.DataAccess.Components;
using Antlr.StringTemplate;
using Antlr.StringTemplate.Language;
using Microsoft.VisualBasic;

#endregion

namespace FenmeRex
{
    /// <summary>
    /// Implements IBuildFile around one piece of shared state, the namespace field. BuildFile sets
    /// that field. A public builder called directly uses whatever value the field holds, which is
    /// null before the first BuildFile call.
    /// </summary>
    public class DDBuildFrameWork : IBuildFile
    {
        /// <summary>
        /// Namespace text typed by the user. It is written into every template that receives
        /// NameSpace and into the BusinessFacade file name.
        /// </summary>
        private string NameSpace;

        public bool BuildFile(List<TableEntity> TableList, string DataBaseCode, string TemplateUrl, string SavePath)
        {
            // The prompt runs before the try block and its answer is not checked. An empty answer
            // goes unchanged into every template and into the BusinessFacade file name.
            NameSpace = Interaction.InputBox("不能与其它项目生成相同", "请输入要生成程序的命名空间标识", "", 100, 100);
            bool result = false;
            try
            {
                // The template folder is the application base directory joined directly to the
                // relative path that Common.TemplateList maps TemplateUrl to.
                string tempPath = AppDomain.CurrentDomain.BaseDirectory + Common.TemplateList[TemplateUrl];
                // All later lookups use relative template names such as "Sql\\StoreProcedure",
                // resolved by LoadFileHtm under tempPath.
                StringTemplateGroup group = new StringTemplateGroup("MyGroup", new LoadFileHtm(tempPath), typeof(DefaultTemplateLexer));
                // The builders run in a fixed order: stored procedures, then entity classes, then
                // data providers together with the web pages. A throw in any of them skips the
                // rest and leaves result false. Output produced by earlier steps is not removed
                // here.
                BuildStoreProcedure(group, TableList, SavePath);
                BuildComponents(group, TableList, SavePath);
                BuildDataProvider(group, TableList, SavePath);
                result = true;
            }
            catch (Exception e)
            {
                // Any exception, including a failed template lookup or file write, is shown in a
                // message box and swallowed, so callers see only the false return value.
                System.Windows.Forms.MessageBox.Show("DDBuildFrameWork Error:" + e.ToString(), "Alert");
            }
            return result;
        }

        /// <summary>
        /// Converts the tables once into .NET-facing records and passes that same list to the
        /// provider templates and the BusinessFacade template. It then hands the list to
        /// BuildFrameWorkWeb, so the web pages see identical column data.
        /// </summary>
        public void BuildDataProvider(StringTemplateGroup group, List<TableEntity> TableList, string SavePath)
        {
            // Template names carry subfolder paths, and the output paths under SavePath mirror
            // them, for example FrameWork\\Data\\DataProvider.cs.
            StringTemplate template = group.GetInstanceOf("FrameWork\\Data\\DataProvider");
            template.SetAttribute("NameSpace", NameSpace);
            // DateTime.Now is read separately for each template, so timestamps in the generated
            // files can differ by the time rendering takes.
            template.SetAttribute("DateTime", DateTime.Now);
            // This is the only conversion in this method. Every template below and the web builder
            // reuse its result.
            List<TableEntityToNet> tableentitytonetList = ConvertToTableEntityToNet(TableList);
            template.SetAttribute("TableEntityToNets", tableentitytonetList);
            Common.WriteFile(template.ToString(), string.Format("{0}\\FrameWork\\Data\\DataProvider.cs", SavePath));
            template.Attributes.Clear();
            //Data
            template = group.GetInstanceOf("FrameWork\\Data\\SqlDataProvider");
            template.SetAttribute("NameSpace", NameSpace);
            template.SetAttribute("DateTime", DateTime.Now);
            template.SetAttribute("TableEntityToNets", tableentitytonetList);
            Common.WriteFile(template.ToString(), string.Format("{0}\\FrameWork\\Data\\SqlDataProvider.cs", SavePath));
            template.Attributes.Clear();
            
            template = group.GetInstanceOf("FrameWork\\Data\\AccessDataProvider");
            template.SetAttribute("NameSpace", NameSpace);
            template.SetAttribute("DateTime", DateTime.Now);
            template.SetAttribute("TableEntityToNets", tableentitytonetList);
            Common.WriteFile(template.ToString(), string.Format("{0}\\FrameWork\\Data\\AccessDataProvider.cs", SavePath));
            template.Attributes.Clear();
            
            template = group.GetInstanceOf("FrameWork\\Data\\OracleDataProvider");
            template.SetAttribute("NameSpace", NameSpace);
            template.SetAttribute("DateTime", DateTime.Now);
            template.SetAttribute("TableEntityToNets", tableentitytonetList);
            //Oracle单独处理
            template.Attributes.Clear();
            //BusinessFacade
            template = group.GetInstanceOf("FrameWork\\BusinessFacade");
            template.SetAttribute("NameSpace", NameSpace);
            template.SetAttribute("DateTime", DateTime.Now);
            template.SetAttribute("TableEntityToNets", tableentitytonetList);
            // The file name ends with the namespace. With NameSpace "Shop" the output is
            // SavePath\\FrameWork\\BusinessFacadeShop.cs.
            Common.WriteFile(template.ToString(), string.Format("{0}\\FrameWork\\BusinessFacade{1}.cs", SavePath, NameSpace));
            template.Attributes.Clear();
            //Site.Web
            BuildFrameWorkWeb(group, tableentitytonetList, SavePath);
        }

        /// <summary>
        /// Writes one folder per table under FrameWork.Web, named by TableCode. Each folder holds
        /// Web.Config, Default.aspx and its code-behind, and for tables that are not views also
        /// Manager.aspx and its code-behind. The five templates are fetched once and refilled for
        /// each table.
        /// </summary>
        private void BuildFrameWorkWeb(StringTemplateGroup group, List<TableEntityToNet> TableList, string SavePath)
        {
            StringTemplate webtemplate = group.GetInstanceOf("FrameWorkWeb\\Web");
            StringTemplate managertemplate = group.GetInstanceOf("FrameWorkWeb\\Manageraspx");
            StringTemplate managerCSSinktemplate = group.GetInstanceOf("FrameWorkWeb\\Manageraspxcs");
            StringTemplate defaulttemplate = group.GetInstanceOf("FrameWorkWeb\\Defaultaspx");
            StringTemplate defaultCSSinkcstemplate = group.GetInstanceOf("FrameWorkWeb\\Defaultaspxcs");
            // For a table Orders and a view OrderView, the loop writes five files under Orders and
            // three under OrderView.
            foreach (TableEntityToNet tc in TableList)
            {
                // The Web.Config template receives only the timestamp and the whole table record,
                // not the namespace.
                webtemplate.SetAttribute("DateTime", DateTime.Now);
                webtemplate.SetAttribute("TableEntityToNet", tc);
                Common.WriteFile(webtemplate.ToString(), string.Format("{0}\\FrameWork.Web\\{1}\\Web.Config", SavePath, tc.TableCode));
                // The same instance is reused for the next table. StringTemplate turns a repeated
                // SetAttribute into a multi-valued attribute, so clearing here keeps one table's
                // values out of the next table's output.
                webtemplate.Attributes.Clear();
                //default.aspx
                defaulttemplate.SetAttribute("NameSpace", NameSpace);
                defaulttemplate.SetAttribute("DateTime", DateTime.Now);
                defaulttemplate.SetAttribute("TableName", tc.TableName);
                defaulttemplate.SetAttribute("TableCode", tc.TableCode);
                // Only Default.aspx is told whether the table is a view; its code-behind template
                // is not.
                defaulttemplate.SetAttribute("IsView", tc.IsView);
                defaulttemplate.SetAttribute("TableColumeToNets_Identity", tc.TableColumeToNets_Identity);
                defaulttemplate.SetAttribute("TableColumeToNets_NoIdentity", tc.TableColumeToNets_NoIdentity);
                Common.WriteFile(defaulttemplate.ToString(), string.Format("{0}\\FrameWork.Web\\{1}\\Default.aspx", SavePath, tc.TableCode));
                defaulttemplate.Attributes.Clear();
                //default.aspx.cs
                defaultCSSinkcstemplate.SetAttribute("NameSpace", NameSpace);
                defaultCSSinkcstemplate.SetAttribute("DateTime", DateTime.Now);
                defaultCSSinkcstemplate.SetAttribute("TableName", tc.TableName);
                defaultCSSinkcstemplate.SetAttribute("TableCode", tc.TableCode);
                defaultCSSinkcstemplate.SetAttribute("TableColumeToNets_Identity", tc.TableColumeToNets_Identity);
                defaultCSSinkcstemplate.SetAttribute("TableColumeToNets_NoIdentity", tc.TableColumeToNets_NoIdentity);
                Common.WriteFile(defaultCSSinkcstemplate.ToString(), string.Format("{0}\\FrameWork.Web\\{1}\\Default.aspx.cs", SavePath, tc.TableCode));
                defaultCSSinkcstemplate.Attributes.Clear();
                // Views get no Manager pages. The stored-procedure builder likewise produces
                // nothing for views.
                if (!tc.IsView)
                {
                    //manager.aspx
                    managertemplate.SetAttribute("NameSpace", NameSpace);
                    managertemplate.SetAttribute("DateTime", DateTime.Now);
                    managertemplate.SetAttribute("TableName", tc.TableName);
                    managertemplate.SetAttribute("TableCode", tc.TableCode);
                    managertemplate.SetAttribute("TableColumeToNets_Identity", tc.TableColumeToNets_Identity);
                    managertemplate.SetAttribute("TableColumeToNets_NoIdentity", tc.TableColumeToNets_NoIdentity);
                    Common.WriteFile(managertemplate.ToString(), string.Format("{0}\\FrameWork.Web\\{1}\\Manager.aspx", SavePath, tc.TableCode));
                    managertemplate.Attributes.Clear();
                    //manager.aspx.cs
                    managerCSSinktemplate.SetAttribute("NameSpace", NameSpace);
                    managerCSSinktemplate.SetAttribute("DateTime", DateTime.Now);
                    managerCSSinktemplate.SetAttribute("TableName", tc.TableName);
                    managerCSSinktemplate.SetAttribute("TableCode", tc.TableCode);
                    managerCSSinktemplate.SetAttribute("TableColumeToNets_Identity", tc.TableColumeToNets_Identity);
                    managerCSSinktemplate.SetAttribute("TableColumeToNets_NoIdentity", tc.TableColumeToNets_NoIdentity);
                    Common.WriteFile(managerCSSinktemplate.ToString(), string.Format("{0}\\FrameWork.Web\\{1}\\Manager.aspx.cs", SavePath, tc.TableCode));
                    managerCSSinktemplate.Attributes.Clear();
                }
            }
        }

        /// <summary>
        /// Builds one .NET-facing record per table in input order. The return type and the three
        /// column subsets are all derived from the converted column list, so they carry the .NET
        /// names, defaults and snippets set by ConvertToColumeToNet.
        /// </summary>
        private List<TableEntityToNet> ConvertToTableEntityToNet(List<TableEntity> list)
        {
            List<TableEntityToNet> rList = new List<TableEntityToNet>();
            TableEntityToNet te;
            foreach (TableEntity t in list)
            {
                te = new TableEntityToNet();
                te.DataBaseCode = t.DataBaseCode;
                te.TableCode = t.TableCode;
                te.TableColume = t.TableColume;
                te.TableName = t.TableName;
                te.IsView = t.IsView;
                // Must run before the four assignments below, which all read te.TableColumeToNets.
                te.TableColumeToNets = ConvertToTableColumeToNet(t.TableColume);
                // ReturnType is the .NET type of the first identity column, or the empty string
                // when the table has none.
                te.ReturnType = GetIdentityType(te.TableColumeToNets);
                te.TableColumeToNets_Identity = GetTableColumeToNet_Identity(te.TableColumeToNets);
                te.TableColumeToNets_Key = GetTableColumeToNet_Key(te.TableColumeToNets);
                te.TableColumeToNets_NoIdentity = GetTableColumeToNet_NoIdentity(te.TableColumeToNets);
                rList.Add(te);
            }
            return rList;
        }

        /// <summary>
        /// Scans in column order and stops at the first identity column. For columns [Id int
        /// identity, Name varchar] it returns "Int32"; with no identity column it returns "".
        /// </summary>
        private string GetIdentityType(List<TableColumeToNet> List)
        {
            string rString = "";
            foreach (TableColumeToNet tc in List)
            {
                if (tc.Colume_Identity)
                {
                    rString = tc.NetColume_Type;
                    break;
                }
            }
            return rString;
        }

        /// <summary>
        /// Keeps every identity column in original order. The list is empty when there is none.
        /// </summary>
        private List<TableColumeToNet> GetTableColumeToNet_Identity(List<TableColumeToNet> List)
        {
            List<TableColumeToNet> rList = new List<TableColumeToNet>();
            foreach (TableColumeToNet tc in List)
            {
                if (tc.Colume_Identity)
                {
                    rList.Add(tc);
                }
            }
            return rList;
        }

        /// <summary>
        /// Returns the key columns, except that a key made of a single identity column gives an
        /// empty list. A key {Id identity} yields an empty list, {OrderId, LineNo} keeps both
        /// columns, and a single non-identity key {Code} is kept.
        /// </summary>
        private List<TableColumeToNet> GetTableColumeToNet_Key(List<TableColumeToNet> List)
        {
            List<TableColumeToNet> rList = new List<TableColumeToNet>();
            foreach (TableColumeToNet tc in List)
            {
                if (tc.Colume_IsKey) rList.Add(tc);
            }
            // The clearing needs exactly one key column that is also identity. Two key columns
            // where one is identity are both kept.
            if (rList.Count == 1 && rList[0].Colume_Identity) rList.Clear();
            return rList;
        }

        /// <summary>
        /// Every non-identity column in order. For a table without an identity column this is the
        /// full column list.
        /// </summary>
        private List<TableColumeToNet> GetTableColumeToNet_NoIdentity(List<TableColumeToNet> List)
        {
            List<TableColumeToNet> rList = new List<TableColumeToNet>();
            foreach (TableColumeToNet tc in List)
            {
                if (!tc.Colume_Identity) rList.Add(tc);
            }
            return rList;
        }

        /// <summary>
        /// 创建实体类
        /// </summary>
        public void BuildComponents(StringTemplateGroup group, List<TableEntity> TableList, string SavePath)
        {
            // Writes one entity file per table, views included, named TableCode plus "Entity.cs".
            // Table Orders gives FrameWork\\Components\\OrdersEntity.cs. The single template
            // instance is cleared after each table so its values do not accumulate.
            StringTemplate template = group.GetInstanceOf("FrameWork\\Components\\Components");
            foreach (TableEntity t in TableList)
            {
                template.SetAttribute("NameSpace", NameSpace);
                template.SetAttribute("DateTime", DateTime.Now);
                template.SetAttribute("TableName", t.TableName);
                template.SetAttribute("TableCode", t.TableCode);
                // Columns are converted again here, separately from ConvertToTableEntityToNet. This
                // template receives only the full column list, not the identity or key subsets.
                List<TableColumeToNet> TableColumeToNetList = ConvertToTableColumeToNet(t.TableColume);
                template.SetAttribute("TableColumeToNet", TableColumeToNetList);
                Common.WriteFile(template.ToString(), string.Format("{0}\\FrameWork\\Components\\{1}Entity.cs", SavePath, t.TableCode));
                template.Attributes.Clear();
            }
        }

        /// <summary>
        /// 将List<TableColume>转化为List<TableColumeToNet>
        /// </summary>
        private List<TableColumeToNet> ConvertToTableColumeToNet(List<TableColume> List)
        {
            // Maps each raw column to a .NET-facing record in order. It copies the raw fields and
            // adjusts the length for text types, then calls ConvertToColumeToNet to fill the .NET,
            // OLE, Oracle, validation and snippet fields.
            List<TableColumeToNet> rList = new List<TableColumeToNet>();
            TableColumeToNet tc;
            foreach (TableColume l in List)
            {
                tc = new TableColumeToNet();
                tc.Colume_Code = l.Colume_Code;
                tc.Colume_DefaultValue = l.Colume_DefaultValue;
                tc.Colume_Identity = l.Colume_Identity;
                tc.Colume_IsKey = l.Colume_IsKey;
                tc.Colume_IsNullAble = l.Colume_IsNullAble;
                // text and ntext get fixed lengths of 2147483647 (2^31-1) and 1073741823 (2^30-1),
                // whatever the source length. This must happen before ConvertToColumeToNet,
                // because its snippets and titles embed Colume_Length; a text column Body gets
                // 2147483647 in both.
                if (l.Colume_Type == "text") tc.Colume_Length = "2147483647";
                else if (l.Colume_Type == "ntext") tc.Colume_Length = "1073741823";
                else tc.Colume_Length = l.Colume_Length;
                tc.Colume_Name = l.Colume_Name;
                tc.Colume_Scale = l.Colume_Scale;
                tc.Colume_Type = l.Colume_Type;
                tc.NetColume_DefaultValue = "";
                // Both values are placeholders. ConvertToColumeToNet always overwrites them, so an
                // unrecognized type ends with its raw name in NetColume_Type and an empty
                // NetColume_SqlDbType.
                tc.NetColume_SqlDbType = l.Colume_Type;
                tc.NetColume_Type = l.Colume_Type;
                ConvertToColumeToNet(tc);
                // Runs after the conversion, because only then does NetColume_Type hold the .NET
                // name. Every character type (char, varchar, text, nchar, nvarchar, ntext) maps to
                // String and gets the trim suffix; other columns keep whatever
                // NetColume_StringTrim already holds.
                if (tc.NetColume_Type == "String") tc.NetColume_StringTrim = ".Trim()";
                rList.Add(tc);
            }
            return rList;
        }
        /// <summary>
        /// t-sql to .net类型转化
        /// </summary>
        private void ConvertToColumeToNet(TableColumeToNet tc)
        {
            // Starts from the raw type name. A type missing from the switch therefore keeps its
            // SQL name as the .NET type, gets empty provider type names and gets no generated
            // snippets.
            string netColumetype = tc.Colume_Type;
            // This is C# source text: two double quotes, an empty string literal in the generated
            // code.
            string netDefaultValue = "\"\"";
            string netSqlType = "";
            string netOleType = "";
            string netOracleType ="";
            string scriptCheck ="";
            string scriptCheck_title="";
            string scriptCheckSearch = "";
            // Each *_Sink and *_Search string is C# source placed into generated pages. This one
            // reads a posted field as a string with the third numeric argument fixed at 0. For
            // column Name with length 50 it gives string Name_Value =
            // (string)Common.sink(Name_Input.UniqueID, MethodType.Post, 50, 0, DataType.Str);
            string IDX_Type_Search = string.Format("string {0}_Value = (string)Common.sink({0}_Input.UniqueID, MethodType.Post, {1}, 0, DataType.Str);", tc.Colume_Code, tc.Colume_Length);
            // Built by concatenation rather than string.Format, so the {0} placeholder survives
            // into the generated code, where sb.AppendFormat fills it. For column Name, the
            // generated code tests Name_Value against string.Empty and appends an AND Name like
            // '%...%' clause through Common.inSQL.
            string LIKE_Search = "\r\nif (" + tc.Colume_Code + "_Value != string.Empty)\r\n{\r\n    sb.AppendFormat(\" AND " + tc.Colume_Code + " like '%{0}%' \", Common.inSQL(" + tc.Colume_Code + "_Value));\r\n}";
            // Same shape as LIKE_Search, but it appends an equality clause with the value passed
            // through Convert.ToInt32. Only bit, int, smallint and tinyint use it.
            string EQUAL_Search = "\r\nif (" + tc.Colume_Code + "_Value != string.Empty)\r\n{\r\n    sb.AppendFormat(\" AND " + tc.Colume_Code + " = {0} \", Convert.ToInt32(" + tc.Colume_Code + "_Value));\r\n}";
            // Unlike the search line, the third numeric argument is 1 for a NOT NULL column and 0
            // for a nullable one. A NOT NULL varchar Title of length 100 gives ...,
            // MethodType.Post, 100, 1, DataType.Str);
            string IDX_Type_Sink = string.Format("string {0}_Value = (string)Common.sink({0}_Input.UniqueID, MethodType.Post, {1}, {2}, DataType.Str);", tc.Colume_Code, tc.Colume_Length, tc.Colume_IsNullAble ? 0 : 1);
            string Int_Type_Sink = string.Format("int {0}_Value = (int)Common.sink({0}_Input.UniqueID, MethodType.Post, {1}, {2}, DataType.Int);", tc.Colume_Code, tc.Colume_Length, tc.Colume_IsNullAble ? 0 : 1);
            // The date snippet passes a fixed 20 as the length argument instead of the column
            // length.
            string Datetime_Type_Sink = string.Format("DateTime {0}_Value = (DateTime)Common.sink({0}_Input.UniqueID, MethodType.Post, {1}, {2}, DataType.Dat);", tc.Colume_Code, 20, tc.Colume_IsNullAble ? 0 : 1);
            // Reads an Int64. It serves bigint columns and scale-zero numeric or decimal columns.
            string Over_Type_Sink = string.Format("Int64 {0}_Value = (Int64)Common.sink({0}_Input.UniqueID, MethodType.Post, {1}, {2}, DataType.Long);", tc.Colume_Code, tc.Colume_Length, tc.Colume_IsNullAble ? 0 : 1);
            string Float_Type_Sink = string.Format("double {0}_Value = (double)Common.sink({0}_Input.UniqueID, MethodType.Post, {1}, {2}, DataType.Double);", tc.Colume_Code, tc.Colume_Length, tc.Colume_IsNullAble ? 0 : 1);
            // These stay empty for any type whose case does not set them. Only bit, int, smallint,
            // tinyint and the character types get DefaultCsSink and DefaultCsSearch, so other
            // columns produce no search code.
            string DefaultCsSink = "";
            string DefaultCsSearch = "";
            string ManagerCsSink = "";
            // Each case sets the .NET type, the SqlDbType, OleDbType and Oracle type names, the
            // default-value text, the validation titles and the snippets. Case labels are
            // lower-case SQL Server type names and must match Colume_Type exactly.
            switch (tc.Colume_Type)
            {
                case "bit":
                    netDefaultValue = "false";
                    netColumetype = "Boolean";
                    netSqlType = "Bit";
                    netOleType = "Boolean";
                    netOracleType = "Int32";
                    // The title joins the column name, a range token and a kind token, then "!"
                    // for a NOT NULL column. The Replace call strips every "!", including any
                    // inside the column name, to make the search title.
                    scriptCheck_title = @"title=""请输入{0}~1f:int{1}""";
                    scriptCheck = string.Format(scriptCheck_title, tc.Colume_Name, tc.Colume_IsNullAble ? "" : "!");
                    scriptCheckSearch = scriptCheck.Replace("!", "");
                    DefaultCsSearch = EQUAL_Search;
                    DefaultCsSink = IDX_Type_Search;
                    ManagerCsSink = Int_Type_Sink;
                    break;
                case "int":
                    netDefaultValue = "0";
                    netColumetype = "Int32";
                    netSqlType = "Int";
                    netOleType = "Integer";
                    netOracleType = "Int32";
                    // Same scheme as bit with a different range token. bit, int, smallint and
                    // tinyint also share the same search and snippet choices.
                    scriptCheck_title = @"title=""请输入{0}~2147483648:int{1}""";
                    scriptCheck = string.Format(scriptCheck_title, tc.Colume_Name, tc.Colume_IsNullAble ? "" : "!");
                    scriptCheckSearch = scriptCheck.Replace("!", "");
                    DefaultCsSearch = EQUAL_Search;
                    DefaultCsSink = IDX_Type_Search;
                    ManagerCsSink = Int_Type_Sink;
                    break;
                case "smallint":
                    netDefaultValue = "0";
                    netColumetype = "Int16";
                    netSqlType = "SmallInt";
                    netOleType = "SmallInt";
                    netOracleType = "Int16";
                    scriptCheck_title = @"title=""请输入{0}~32767:int{1}""";
                    scriptCheck = string.Format(scriptCheck_title, tc.Colume_Name, tc.Colume_IsNullAble ? "" : "!");
                    scriptCheckSearch = scriptCheck.Replace("!", "");
                    DefaultCsSearch = EQUAL_Search;
                    DefaultCsSink = IDX_Type_Search;
                    ManagerCsSink = Int_Type_Sink;
                    break;
                case "tinyint":
                    netDefaultValue = "0";
                    netColumetype = "Byte";
                    netSqlType = "TinyInt";
                    netOleType = "TinyInt";
                    netOracleType = "SByte";
                    scriptCheck_title = @"title=""请输入{0}~255:int{1}""";
                    scriptCheck = string.Format(scriptCheck_title, tc.Colume_Name, tc.Colume_IsNullAble ? "" : "!");
                    scriptCheckSearch = scriptCheck.Replace("!", "");
                    DefaultCsSearch = EQUAL_Search;
                    DefaultCsSink = IDX_Type_Search;
                    ManagerCsSink = Int_Type_Sink;
                    break;
                // numeric and decimal share the same logic. Scale "2" gives a default of "0." plus
                // Common.BuildZero(2) plus "f", a float title and Float_Type_Sink. Scale "0" gives
                // default "0", a 64-bit integer title and Over_Type_Sink. The scale is compared as
                // text, so only the exact string "0" counts as zero.
                case "numeric":
                    if (tc.Colume_Scale != "0")
                    {
                        // Convert.ToInt32 throws on a non-numeric scale. That aborts the whole
                        // build through BuildFile's handler.
                        netDefaultValue = string.Format("0.{0}f", Common.BuildZero(Convert.ToInt32(tc.Colume_Scale)));
                        scriptCheck_title = @"title=""请输入{0}~float{1}""";
                        scriptCheck = string.Format(scriptCheck_title, tc.Colume_Name, tc.Colume_IsNullAble ? "" : "!");
                        scriptCheckSearch = scriptCheck.Replace("!", "");
                        ManagerCsSink = Float_Type_Sink;
                    }
                    else
                    {
                        netDefaultValue = "0";
                        // This title is formatted directly and scriptCheck_title stays empty. Only
                        // scriptCheck is stored afterwards, so nothing is lost.
                        scriptCheck = string.Format(@"title=""请输入{0}~9223372036854775807:int{1}""", tc.Colume_Name, tc.Colume_IsNullAble ? "" : "!");
                        scriptCheckSearch = scriptCheck.Replace("!", "");
                        ManagerCsSink = Over_Type_Sink;
                    }
                    // The .NET and provider types depend on identity as well as scale. A
                    // non-identity numeric(18,2) becomes Double and numeric(18,0) becomes Decimal.
                    // An identity column becomes Int64/BigInt whatever its scale, while its
                    // default and title still come from the scale branch above.
                    if (!tc.Colume_Identity)
                    {
                        if (tc.Colume_Scale != "0")
                        {
                            netColumetype = "Double";
                        }
                        else
                        {
                            netColumetype = "Decimal";
                        }
                        netSqlType = "Decimal";
                        netOleType = "Decimal";
                        netOracleType = "Double";
                    }
                    else
                    {
                        netColumetype = "Int64";
                        netSqlType = "BigInt";
                        netOleType = "BigInt";
                        netOracleType = "Number";
                    }
                    break;
                case "decimal":
                    if (tc.Colume_Scale != "0")
                    {
                        netDefaultValue = string.Format("0.{0}f", Common.BuildZero(Convert.ToInt32(tc.Colume_Scale)));
                        scriptCheck_title = @"title=""请输入{0}~float{1}""";
                        scriptCheck = string.Format(scriptCheck_title, tc.Colume_Name, tc.Colume_IsNullAble ? "" : "!");
                        scriptCheckSearch = scriptCheck.Replace("!", "");
                        ManagerCsSink = Float_Type_Sink;
                    }
                    else
                    {
                        netDefaultValue = "0";
                        scriptCheck = string.Format(@"title=""请输入{0}~9223372036854775807:int{1}""", tc.Colume_Name, tc.Colume_IsNullAble ? "" : "!");
                        scriptCheckSearch = scriptCheck.Replace("!", "");
                        ManagerCsSink = Over_Type_Sink;
                    }
                    if (!tc.Colume_Identity)
                    {
                        if (tc.Colume_Scale != "0")
                        {
                            netColumetype = "Double";
                        }
                        else
                        {
                            netColumetype = "Decimal";
                        }
                        netSqlType = "Decimal";
                        netOleType = "Decimal";
                        netOracleType = "Double";
                    }
                    else
                    {
                        netColumetype = "Int64";
                        netSqlType = "BigInt";
                        netOleType = "BigInt";
                        netOracleType = "Number";
                    }
                    break;
                // money and smallmoney both map to SqlDbType Money and .NET Double. The default
                // follows the scale as for numeric, but the float title and Float_Type_Sink are
                // used at every scale.
                case "money":
                    if (tc.Colume_Scale != "0")
                    {
                        netDefaultValue = string.Format("0.{0}f", Common.BuildZero(Convert.ToInt32(tc.Colume_Scale)));
                    }
                    else
                    {
                        netDefaultValue ="0";
                    }
                    netColumetype = "Double";
                    netSqlType = "Money";
                    netOleType = "Currency";
                    netOracleType = "Double";
                    scriptCheck_title = @"title=""请输入{0}~float{1}""";
                    scriptCheck = string.Format(scriptCheck_title, tc.Colume_Name, tc.Colume_IsNullAble ? "" : "!");
                    scriptCheckSearch = scriptCheck.Replace("!", "");
                    ManagerCsSink = Float_Type_Sink;
                    break;
                case "smallmoney":
                    if (tc.Colume_Scale != "0")
                    {
                        netDefaultValue = string.Format("0.{0}f", Common.BuildZero(Convert.ToInt32(tc.Colume_Scale)));
                    }
                    else
                    {
                        netDefaultValue = "0";
                    }
                    netColumetype = "Double";
                    netSqlType = "Money";
                    netOleType = "Currency";
                    netOracleType = "Double";
                    scriptCheck_title = @"title=""请输入{0}~float{1}""";
                    scriptCheck = string.Format(scriptCheck_title, tc.Colume_Name, tc.Colume_IsNullAble ? "" : "!");
                    scriptCheckSearch = scriptCheck.Replace("!", "");
                    ManagerCsSink = Float_Type_Sink;
                    break;
                // float and real follow the money pattern. real becomes Single yet still uses the
                // snippet that reads a double.
                case "float":
                    if (tc.Colume_Scale != "0")
                    {
                        netDefaultValue = string.Format("0.{0}f", Common.BuildZero(Convert.ToInt32(tc.Colume_Scale)));
                    }
                    else
                    {
                        netDefaultValue = "0";
                    }
                    netColumetype = "Double";
                    netSqlType = "Float";
                    netOleType = "Double";
                    netOracleType = "Double";
                    scriptCheck_title = @"title=""请输入{0}~float{1}""";
                    scriptCheck = string.Format(scriptCheck_title, tc.Colume_Name, tc.Colume_IsNullAble ? "" : "!");
                    scriptCheckSearch = scriptCheck.Replace("!", "");
                    ManagerCsSink = Float_Type_Sink;
                    break;
                case "real":
                    if (tc.Colume_Scale != "0")
                    {
                        netDefaultValue = string.Format("0.{0}f", Common.BuildZero(Convert.ToInt32(tc.Colume_Scale)));
                    }
                    else
                    {
                        netDefaultValue = "0";
                    }
                    netColumetype = "Single";
                    netSqlType = "Real";
                    netOleType = "Single";
                    netOracleType = "Double";
                    scriptCheck_title = @"title=""请输入{0}~float{1}""";
                    scriptCheck = string.Format(scriptCheck_title, tc.Colume_Name, tc.Colume_IsNullAble ? "" : "!");
                    scriptCheckSearch = scriptCheck.Replace("!", "");
                    ManagerCsSink = Float_Type_Sink;
                    break;
                case "datetime":
                    // The default is the source text DateTime.Now, so it is evaluated when the
                    // generated code runs.
                    netDefaultValue = "DateTime.Now";
                    netColumetype = "DateTime";
                    netSqlType = "DateTime";
                    netOleType = "Date";
                    netOracleType = "DateTime";
                    scriptCheck_title = @"title=""请输入{0}~date{1}""";
                    scriptCheck = string.Format(scriptCheck_title, tc.Colume_Name, tc.Colume_IsNullAble ? "" : "!");
                    scriptCheckSearch = scriptCheck.Replace("!", "");
                    ManagerCsSink = Datetime_Type_Sink;
                    break;
                case "smalldatetime":
                    netDefaultValue = "DateTime.Now";
                    netColumetype = "DateTime";
                    netSqlType = "SmallDateTime";
                    netOleType = "Date";
                    netOracleType = "DateTime";
                    scriptCheck_title = @"title=""请输入{0}~date{1}""";
                    scriptCheck = string.Format(scriptCheck_title, tc.Colume_Name, tc.Colume_IsNullAble ? "" : "!");
                    scriptCheckSearch = scriptCheck.Replace("!", "");
                    ManagerCsSink = Datetime_Type_Sink;
                    break;
                // Character types map to String and use LIKE searching. Their title puts the
                // column length in the range position: a nullable varchar(50) Name gives
                // "Name~50:", and a NOT NULL one adds "!".
                case "char":
                    netColumetype = "String";
                    netSqlType = "Char";
                    netOleType = "Char";
                    netOracleType = "Char";
                    scriptCheck_title = @"title=""请输入{0}~{1}:{2}""";
                    scriptCheck = string.Format(scriptCheck_title, tc.Colume_Name, tc.Colume_Length, tc.Colume_IsNullAble ? "" : "!");
                    scriptCheckSearch = scriptCheck.Replace("!", "");
                    DefaultCsSearch = LIKE_Search;
                    DefaultCsSink = IDX_Type_Search;
                    ManagerCsSink = IDX_Type_Sink;
                    break;
                case "varchar":
                    netColumetype = "String";
                    netSqlType = "VarChar";
                    netOleType = "VarChar";
                    netOracleType = "VarChar";
                    scriptCheck_title = @"title=""请输入{0}~{1}:{2}""";
                    scriptCheck = string.Format(scriptCheck_title, tc.Colume_Name, tc.Colume_Length, tc.Colume_IsNullAble ? "" : "!");
                    scriptCheckSearch = scriptCheck.Replace("!", "");
                    DefaultCsSearch = LIKE_Search;
                    DefaultCsSink = IDX_Type_Search;
                    ManagerCsSink = IDX_Type_Sink;
                    break;
                // For text, the length in the title is the 2147483647 set earlier in
                // ConvertToTableColumeToNet.
                case "text":
                    netColumetype = "String";
                    netSqlType = "Text";
                    netOleType = "LongVarChar";
                    netOracleType = "LongVarChar";
                    scriptCheck_title = @"title=""请输入{0}~{1}:{2}""";
                    scriptCheck = string.Format(scriptCheck_title, tc.Colume_Name, tc.Colume_Length, tc.Colume_IsNullAble ? "" : "!");
                    scriptCheckSearch = scriptCheck.Replace("!", "");
                    DefaultCsSearch = LIKE_Search;
                    DefaultCsSink = IDX_Type_Search;
                    ManagerCsSink = IDX_Type_Sink;
                    break;
                case "nchar":
                    netColumetype = "String";
                    netSqlType = "NChar";
                    netOleType = "WChar";
                    netOracleType = "NChar";
                    scriptCheck_title = @"title=""请输入{0}~{1}:{2}""";
                    scriptCheck = string.Format(scriptCheck_title, tc.Colume_Name, tc.Colume_Length, tc.Colume_IsNullAble ? "" : "!");
                    scriptCheckSearch = scriptCheck.Replace("!", "");
                    DefaultCsSearch = LIKE_Search;
                    DefaultCsSink = IDX_Type_Search;
                    ManagerCsSink = IDX_Type_Sink;
                    break;
                case "nvarchar":
                    netColumetype = "String";
                    netSqlType = "NVarChar";
                    netOleType = "VarWChar";
                    netOracleType = "NVarChar";
                    scriptCheck_title = @"title=""请输入{0}~{1}:{2}""";
                    scriptCheck = string.Format(scriptCheck_title, tc.Colume_Name, tc.Colume_Length, tc.Colume_IsNullAble ? "" : "!");
                    scriptCheckSearch = scriptCheck.Replace("!", "");
                    DefaultCsSearch = LIKE_Search;
                    DefaultCsSink = IDX_Type_Search;
                    ManagerCsSink = IDX_Type_Sink;
                    break;
                case "ntext":
                    netColumetype = "String";
                    netSqlType = "NText";
                    netOleType = "LongVarWChar";
                    netOracleType = "LongVarChar";
                    scriptCheck_title = @"title=""请输入{0}~{1}:{2}""";
                    scriptCheck = string.Format(scriptCheck_title, tc.Colume_Name, tc.Colume_Length, tc.Colume_IsNullAble ? "" : "!");
                    scriptCheckSearch = scriptCheck.Replace("!", "");
                    DefaultCsSearch = LIKE_Search;
                    DefaultCsSink = IDX_Type_Search;
                    ManagerCsSink = IDX_Type_Sink;
                    break;
                // Binary types get the source text null as default, no validation title and no
                // snippets, so they produce no input handling in the generated pages.
                case "binary":
                    netDefaultValue = "null";
                    netColumetype = "Byte[]";
                    netSqlType = "Binary";
                    netOleType = "Binary";
                    netOracleType = "Raw";
                    break;
                case "varbinary":
                    netDefaultValue = "null";
                    netColumetype = "Byte[]";
                    netSqlType = "VarBinary";
                    netOleType = "VarBinary";
                    netOracleType = "Raw";
                    break;
                case "image":
                    netDefaultValue = "null";
                    netColumetype = "Byte[]";
                    netSqlType = "Image";
                    netOleType = "LongVarBinary";
                    netOracleType = "LongRaw";
                    break;
                // bigint gets Over_Type_Sink and a 64-bit title but no default-page search
                // snippet.
                case "bigint":
                    netDefaultValue ="0";
                    netColumetype = "Int64";
                    netSqlType = "BigInt";
                    netOleType = "BigInt";
                    netOracleType = "Number";
                    scriptCheck_title = @"title=""请输入{0}~9223372036854775807:int{1}""";
                    scriptCheck = string.Format(scriptCheck_title, tc.Colume_Name, tc.Colume_IsNullAble ? "" : "!");
                    scriptCheckSearch = scriptCheck.Replace("!", "");
                    ManagerCsSink = Over_Type_Sink;
                    break;
            }
            // Every derived field is written back here unconditionally, so any value set on tc
            // before the call is replaced.
            tc.NetColume_Type = netColumetype;
            tc.NetColume_DefaultValue = netDefaultValue;
            tc.NetColume_SqlDbType = netSqlType;
            tc.NetColume_OleDbType = netOleType;
            tc.NetColume_OracleDbType = netOracleType;
            tc.ScriptCheckTitle = scriptCheck;
            tc.ScriptCheckTitleSearch = scriptCheckSearch;
            tc.DefaultCsSink = DefaultCsSink;
            tc.DefaultCsSearch = DefaultCsSearch;
            tc.ManagerCsSink = ManagerCsSink;
            // Identity columns get a manager snippet that reads IDX with MethodType.Get instead of
            // the column's posted field. DataType is Int when the case chose EQUAL_Search (bit,
            // int, smallint, tinyint) and Long otherwise. Identity int Id with length 4 gives
            // Int32 IDX = (Int32)Common.sink("IDX", MethodType.Get, 4, 0, DataType.Int);
            if (tc.Colume_Identity) tc.ManagerCsSink = string.Format("{0} IDX = ({0})Common.sink(\"IDX\", MethodType.Get, {1}, 0, DataType.{2});", tc.NetColume_Type, tc.Colume_Length, DefaultCsSearch == EQUAL_Search ? "Int" : "Long");
            // Sets the conversion text used by templates. Byte arrays get a cast; everything else
            // gets Convert.To plus the .NET type, such as Convert.ToInt32. An unmapped type such
            // as xml gives Convert.Toxml.
            if (tc.NetColume_Type == "Byte[]") tc.Netcolume_ConvertString = "(Byte[])";
            else tc.Netcolume_ConvertString = string.Format("Convert.To{0}", tc.NetColume_Type);
        }



        /// <summary>
        /// 创建存储过程
        /// </summary>
        /// <param name="TableList">表列表</param>
        /// <param name="SavePath">保存路径</param>
        public void BuildStoreProcedure(StringTemplateGroup group, List<TableEntity> TableList, string SavePath)
        {
            // Collects the rendered procedures of every non-view table, so they all land in one
            // StoreProcedure.sql file.
            StringBuilder rstring = new StringBuilder();
            StringBuilder seqstring = new StringBuilder();
            // Both templates are fetched once and cleared after each table, because repeated
            // SetAttribute calls on one instance add values instead of replacing them.
            StringTemplate Sqltemplate = group.GetInstanceOf("Sql\\StoreProcedure");
            StringTemplate Oracletemplate = group.GetInstanceOf("Sql\\OracleSEQ");

            foreach (TableEntity d in TableList)
            {
                if (!d.IsView)
                {
                    Sqltemplate.SetAttribute("NameSpace", NameSpace);
                    Sqltemplate.SetAttribute("DateTime", DateTime.Now);
                    Sqltemplate.SetAttribute("TableName", d.TableName);
                    Sqltemplate.SetAttribute("TableCode", d.TableCode);
                    // SQL-facing records are built fresh for each table. The non-identity,
                    // identity and key subsets below are all filtered from this one list.
                    List<TableColumeToSql> tablecolumetosqllist=ConvertToTableColumeToSql(d.TableColume);
                    Sqltemplate.SetAttribute("TableColumeToSql", tablecolumetosqllist);
                    Sqltemplate.SetAttribute("TableColumeToSql_NoIdentity",TableColumeToSql_NoIdentity(tablecolumetosqllist));
                    Sqltemplate.SetAttribute("TableColumeToSql_Identity", TableColumeToSql_Identity(tablecolumetosqllist));
                    Sqltemplate.SetAttribute("TableColumeToSql_Key", TableColumeToSql_Key(tablecolumetosqllist));
                    rstring.Append(Sqltemplate.ToString());
                    Sqltemplate.Attributes.Clear();
                    // The Oracle template receives the table code in upper case, so Orders becomes
                    // ORDERS.
                    Oracletemplate.SetAttribute("TableCode", d.TableCode.ToUpper());
                    seqstring.Append(Oracletemplate.ToString());
                    Oracletemplate.Attributes.Clear();
                }
            }
            // Written once after the loop. With no non-view tables the file content is an empty
            // string.
            Common.WriteFile(rstring.ToString(), string.Format("{0}\\Sql\\StoreProcedure.sql", SavePath));
        }

        /// <summary>
        /// Same rule as GetTableColumeToNet_Key, applied to SQL records: a lone identity key gives
        /// an empty list, and any other key set is returned whole.
        /// </summary>
        private List<TableColumeToSql> TableColumeToSql_Key(List<TableColumeToSql> List)
        {
            List<TableColumeToSql> rList = new List<TableColumeToSql>();
            foreach (TableColumeToSql tc in List)
            {
                if (tc.Colume_IsKey) rList.Add(tc);
            }
            if (rList.Count == 1 && rList[0].Colume_Identity) rList.Clear();
            return rList;
        }

        /// <summary>
        /// Identity columns in original order, or an empty list.
        /// </summary>
        private List<TableColumeToSql> TableColumeToSql_Identity(List<TableColumeToSql> List)
        {
            List<TableColumeToSql> rList = new List<TableColumeToSql>();
            foreach (TableColumeToSql tc in List)
            {
                if (tc.Colume_Identity)
                {
                    rList.Add(tc);
                }
            }
            return rList;
        }

        /// <summary>
        /// Every non-identity column, which is the full list when the table has no identity column.
        /// </summary>
        private List<TableColumeToSql> TableColumeToSql_NoIdentity(List<TableColumeToSql> List)
        {
            List<TableColumeToSql> rList = new List<TableColumeToSql>();
            foreach (TableColumeToSql tc in List)
            {
                if (!tc.Colume_Identity) rList.Add(tc);
            }
            return rList;
        }

        /// <summary>
        /// Copies each raw column without the text/ntext length override used for the .NET records,
        /// so SQL declarations keep the source length.
        /// </summary>
        private List<TableColumeToSql> ConvertToTableColumeToSql(List<TableColume> List)
        {
            List<TableColumeToSql> rList = new List<TableColumeToSql>();
            TableColumeToSql tc;
            foreach (TableColume l in List)
            {
                tc = new TableColumeToSql();
                tc.Colume_Code = l.Colume_Code;
                tc.Colume_DefaultValue = l.Colume_DefaultValue;
                tc.Colume_Identity = l.Colume_Identity;
                tc.Colume_IsKey = l.Colume_IsKey;
                tc.Colume_IsNullAble = l.Colume_IsNullAble;
                tc.Colume_Length = l.Colume_Length;
                tc.Colume_Name = l.Colume_Name;
                tc.Colume_Scale = l.Colume_Scale;
                tc.Colume_Type = l.Colume_Type;
                tc.SqlColume_DefaultValue = "";
                tc.SqlColume_Type = "";
                ConvertToColumeToSql(tc);
                rList.Add(tc);
            }
            return rList;
        }
        /// <summary>
        /// t-sql to Tsql转化
        /// </summary>
        private void ConvertToColumeToSql(TableColumeToSql tc)
        {
            // Starts from the raw name and '', an empty SQL string literal. Types without a size
            // case, such as int, text, ntext, image and datetime, keep their bare name, and
            // unlisted types also keep '' as default.
            string sqlColumetype = tc.Colume_Type;
            string sqlDefaultValue = "''";
            switch (tc.Colume_Type)
            {
                case "bit":
                    sqlDefaultValue = "0";
                    break;
                case "int":
                    sqlDefaultValue = "0";
                    break;
                case "smallint":
                    sqlDefaultValue = "0";
                    break;
                case "tinyint":
                    sqlDefaultValue = "0";
                    break;
                case "numeric":
                    sqlDefaultValue = "0";
                    // numeric and decimal are both declared as numeric with precision and scale.
                    // Length 18 and scale 2 give "numeric (18,2)".
                    sqlColumetype = string.Format("numeric ({0},{1})", tc.Colume_Length, tc.Colume_Scale);
                    break;
                case "decimal":
                    sqlDefaultValue = "0";
                    sqlColumetype = string.Format("numeric ({0},{1})", tc.Colume_Length, tc.Colume_Scale);
                    break;
                case "money":
                    sqlDefaultValue = "0";
                    break;
                case "smallmoney":
                    sqlDefaultValue = "0";
                    break;
                case "float":
                    sqlDefaultValue = "0";
                    break;
                case "real":
                    sqlDefaultValue = "0";
                    break;
                case "datetime":
                    // The default is the bare word getdate as text; the SQL template decides how
                    // it is placed.
                    sqlDefaultValue = "getdate";
                    break;
                case "smalldatetime":
                    sqlDefaultValue = "getdate";
                    break;
                case "char":
                    // Sized character types get their length appended, so varchar with length 50
                    // gives varchar(50).
                    sqlColumetype = string.Format("{0}({1})", tc.Colume_Type, tc.Colume_Length);
                    break;
                case "varchar":
                    sqlColumetype = string.Format("{0}({1})", tc.Colume_Type, tc.Colume_Length);
                    break;
                case "nchar":
                    sqlColumetype = string.Format("{0}({1})", tc.Colume_Type, tc.Colume_Length);
                    break;
                case "nvarchar":
                    sqlColumetype = string.Format("{0}({1})", tc.Colume_Type, tc.Colume_Length);
                    break;
                // binary and varbinary get a null default as well as a length, so varbinary with
                // length 16 gives varbinary(16).
                case "binary":
                    sqlDefaultValue = "null";
                    sqlColumetype = string.Format("{0}({1})", tc.Colume_Type, tc.Colume_Length);
                    break;
                case "varbinary":
                    sqlDefaultValue = "null";
                    sqlColumetype = string.Format("{0}({1})", tc.Colume_Type, tc.Colume_Length);
                    break;
                case "image":
                    sqlDefaultValue = "null";
                    break;
                case "bigint":
                    sqlDefaultValue = "0";
                    break;
            }
            // Both fields are always overwritten, replacing the empty values set in
            // ConvertToTableColumeToSql.
            tc.SqlColume_Type = sqlColumetype;
            tc.SqlColume_DefaultValue = sqlDefaultValue;
        }
    }
}
