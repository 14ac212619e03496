/*
 * Reads the structure of an OLE DB database into a list of TableEntity objects, one per base
 * table, each carrying its TableColume list. GetDataBaseTable opens a single connection and walks
 * the tables in name order. For each table it builds a scratch DataTable from the provider's
 * Columns schema, then fills in length, scale, identity, nullability, key and type from a one-row
 * KeyInfo reader. DataTypeToSQLDataType turns the reader's numeric ProviderType into a type name,
 * and GetDBname derives the returned database code from the connection string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using FenmeRex.DataAccess.Components;

namespace FenmeRex.DataAccess
{
    public class AccessDB : IDataBase
    {
        /// <summary>
        /// DataBaseCode is assigned before the connection opens, so the out value is set even when
        /// Open throws.
        /// </summary>
        public List<TableEntity> GetDataBaseTable(string ConnStr, out string DataBaseCode)
        {

            //获取数据库名称
            DataBaseCode = GetDBname(ConnStr);

            List<TableEntity> allTableColumn = new List<TableEntity>();

            OleDbConnection conn = new OleDbConnection(ConnStr);
            try
            {
                conn.Open();

                DataTable dtTables = conn.GetSchema("Tables");
                // Schema rows of any other TABLE_TYPE, such as views, are left out, and the name
                // sort fixes the order of the returned list.
                DataRow[] tableRows = dtTables.Select("TABLE_TYPE = 'TABLE'", "Table_Name asc");
                foreach (DataRow dr in tableRows)
                {
                    TableEntity 表对象添加 = new TableEntity();
                    表对象添加.DataBaseCode = "";
                    表对象添加.TableCode = dr["Table_Name"].ToString();
                    表对象添加.TableName = "";

                    List<TableColume> TableColumes = new List<TableColume>();

                    // A new scratch table is made for each table, and its rows are found later by
                    // the 字段名 column. The three flag columns are Int32 holding 0 or 1, which
                    // Convert.ToBoolean reads further down.
                    DataTable dt = new DataTable();

                    //创建列
                    dt.Columns.Add("表名", Type.GetType("System.String"));
                    dt.Columns.Add("字段名", Type.GetType("System.String"));
                    dt.Columns.Add("类型", Type.GetType("System.String"));
                    dt.Columns.Add("长度", Type.GetType("System.String"));
                    dt.Columns.Add("小数位数", Type.GetType("System.String"));
                    dt.Columns.Add("字段说明", Type.GetType("System.String"));
                    dt.Columns.Add("默认值", Type.GetType("System.String"));
                    dt.Columns.Add("标识", Type.GetType("System.Int32"));
                    dt.Columns.Add("主键", Type.GetType("System.Int32"));
                    dt.Columns.Add("允许空", Type.GetType("System.Int32"));

                    DataTable dt_field;

                    // The restriction array runs catalog, schema, table name. The two nulls leave
                    // the first two open, so only this table's columns come back.
                    dt_field = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, new object[] { null, null, dr["Table_Name"].ToString() });
                    DataRow dr_tmp;

                    //添加列名和注释
                    foreach (DataRow drf in dt_field.Select("", "Ordinal_Position asc"))
                    {
                        dr_tmp = dt.NewRow();
                        dr_tmp["表名"] = drf["table_Name"];
                        dr_tmp["字段名"] = drf["column_name"];
                        dr_tmp["字段说明"] =drf["description"];
                        dr_tmp["默认值"] = drf["column_default"];
                        dt.Rows.Add(dr_tmp);
                    }
                    // No rows are needed, only the result schema, so top 1 keeps the read small.
                    // Closing brackets are doubled so that a table named a]b becomes [a]]b].
                    OleDbCommand cmd = new OleDbCommand(string.Format("select top 1 * from [{0}]", dr["Table_Name"].ToString().Replace("]", "]]")), conn);
                    cmd.CommandType = CommandType.Text;
                    // The reader is closed once its schema is read, before the next table's command.
                    OleDbDataReader SqlReader = cmd.ExecuteReader(CommandBehavior.KeyInfo);

                    //注释：   dataReader.GetSchemaTable   这个方法返回一个表结构，   这个表结构具有不同的列，   我想取得的是列名为ColumnName的这一列   
                    dt_field = SqlReader.GetSchemaTable();

                    // Each reader column sets five more fields on its matching scratch row. A flag
                    // becomes 1 only when the schema value prints as "True"; for example,
                    // IsAutoIncrement True gives 标识 = 1.
                    for (int i = 0; i < dt_field.Rows.Count; i++)
                    {
                        // Each schema row is matched back to the column list by name inside a quoted
                        // filter, with its single quotes doubled. A reader column with no match in the
                        // column list makes the [0] index throw.
                        dt.Select("字段名='" + dt_field.Rows[i]["ColumnName"].ToString().Replace("'", "''") + "'")[0]["长度"] = dt_field.Rows[i]["ColumnSize"].ToString();
                        dt.Select("字段名='" + dt_field.Rows[i]["ColumnName"].ToString().Replace("'", "''") + "'")[0]["小数位数"] = dt_field.Rows[i]["NumericScale"].ToString();
                        dt.Select("字段名='" + dt_field.Rows[i]["ColumnName"].ToString().Replace("'", "''") + "'")[0]["标识"] = dt_field.Rows[i]["IsAutoIncrement"].ToString() == "True" ? 1 : 0;
                        dt.Select("字段名='" + dt_field.Rows[i]["ColumnName"].ToString().Replace("'", "''") + "'")[0]["允许空"] = dt_field.Rows[i]["AllowDBNull"].ToString() == "True" ? 1 : 0;
                        dt.Select("字段名='" + dt_field.Rows[i]["ColumnName"].ToString().Replace("'", "''") + "'")[0]["主键"] = dt_field.Rows[i]["IsKey"].ToString() == "True" ? 1 : 0;
                        // The ProviderType code goes in as text, so a ProviderType of 3 becomes
                        // "3" and maps to "Int32".
                        dt.Select("字段名='" + dt_field.Rows[i]["ColumnName"].ToString().Replace("'", "''") + "'")[0]["类型"] = DataTypeToSQLDataType(dt_field.Rows[i]["ProviderType"].ToString());
                    }
                    SqlReader.Close();

                    // The description is stored as Colume_Name. DBNull values such as a missing
                    // default come out as empty strings through ToString.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        TableColume tc = new TableColume();

                        tc.Colume_Code = dt.Rows[i]["字段名"].ToString();
                        tc.Colume_DefaultValue = dt.Rows[i]["默认值"].ToString();
                        tc.Colume_Name = dt.Rows[i]["字段说明"].ToString();
                        tc.Colume_Type = dt.Rows[i]["类型"].ToString();
                        tc.Colume_Length = dt.Rows[i]["长度"].ToString();
                        tc.Colume_Scale = dt.Rows[i]["小数位数"].ToString();
                        tc.Colume_IsNullAble = Convert.ToBoolean(dt.Rows[i]["允许空"]);
                        tc.Colume_IsKey = Convert.ToBoolean(dt.Rows[i]["主键"]);
                        tc.Colume_Identity = Convert.ToBoolean(dt.Rows[i]["标识"]);

                        TableColumes.Add(tc);

                        // IsIdentity is only ever set to true here, so one identity column marks
                        // the whole table, and otherwise the entity keeps its default.
                        if (tc.Colume_Identity == true)
                            表对象添加.IsIdentity = true;
                    }

                    表对象添加.TableColume = TableColumes;
                    allTableColumn.Add(表对象添加);

                }
            }
            finally
            {
                // The connection is closed even when reading the schema throws.
                conn.Close();
                conn.Dispose();
            }


            // A database with no base tables yields an empty list.
            return allTableColumn;
        }



        /// <summary>
        /// Maps the provider type code, in text form, to a type name. Codes "6" and "131" both give
        /// "Decimal", and any code not listed gives "None".
        /// </summary>
        private string DataTypeToSQLDataType(string DataTypeName)
        {
            string sdt = "none";
            switch (DataTypeName)
            {
                case "2":
                    sdt = "Int16";
                    break;
                case "3":
                    sdt = "Int32";
                    break;
                case "4":
                    sdt = "Single";
                    break;
                case "5":
                    sdt = "Double";
                    break;
                case "6":
                    sdt = "Decimal";
                    break;
                case "7":
                    sdt = "DateTime";
                    break;
                case "11":
                    sdt = "Boolean";
                    break;
                case "17":
                    sdt = "Byte";
                    break;
                case "131":
                    sdt = "Decimal";
                    break;
                case "202":
                    sdt = "Text";
                    break;
                case "203":
                    sdt = "Memo";
                    break;
                case "205":
                    sdt = "OLE";
                    break;
                    
                    
                default:
                    sdt = "None";
                    break;
            }
            return sdt;
        }

        /// <summary>
        /// Parses the connection string for its Data Source and keeps only the file name without
        /// its extension, so "data\\orders.mdb" gives "orders".
        /// </summary>
        private string GetDBname(string Conn)
        {
            OleDbConnectionStringBuilder builder = new OleDbConnectionStringBuilder();
            builder.ConnectionString = Conn;
            return Path.GetFileNameWithoutExtension(builder.DataSource);
        }
    }
}
