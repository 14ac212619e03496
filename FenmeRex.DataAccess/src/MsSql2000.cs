/*
 * Builds a list of TableEntity objects for every user table and every view of a SQL Server 2000
 * database, each with its columns. GetDataBaseTable first runs one sysobjects query that lists the
 * tables. It then runs one column query per table against syscolumns, systypes, syscomments and
 * sysproperties, and repeats both steps for views. Every query goes through
 * SqlHelper.ExecuteDataset with the same connection string, so N tables and views cost 2 + N round
 * trips. Empty descriptions fall back to the raw name, and the out parameter carries the database
 * name the server reports.
 */
using System;
using System.Collections.Generic;
using System.Data;
using FenmeRex.DataAccess.Components;

namespace FenmeRex.DataAccess
{
    /// <summary>
    /// Reads tables and views from a SQL Server 2000 catalog, where descriptions live in
    /// sysproperties, keyed by id and smallid.
    /// </summary>
    public class MsSql2000 : IDataBase
    {
        /// <summary>
        /// Returns tables first, each sorted by name, followed by views. DataBaseCode stays empty
        /// when the database has neither.
        /// </summary>
        public List<TableEntity> GetDataBaseTable(string ConnStr,out string DataBaseCode)
        {
            //1.1 直接取数据库表
            DataBaseCode="";
            // Reused for the table-list query, each per-object column query and the view-list
            // query. Each assignment replaces the previous SQL text.
            string sqlcreat;
            // Entities are added in the order they are read: all tables, then all views. The list
            // is returned even when nothing was added.
            List<TableEntity> ListTableEntity=new List<TableEntity>();
            // smallid=0 selects the table-level property; only MS_Description is joined, so each
            // table comes back once.
            sqlcreat = "select " +
                  "  表名= d.name  ,  " +
                  "  表说明=   isnull(f.value,'')," +
                "DB_NAME() AS [DatabaseName]" +
                  "  from sysobjects d  " +
                  "  left   join   sysproperties   f   on   d.id=f.id   and   f.smallid=0 and f.name='MS_Description' " +
                  " where d.xtype='U'   and   d.status>=0 order by d.name";
            // Tables[0] is indexed below with no check that the DataSet actually holds a result
            // table.
            DataSet dt = SqlHelper.ExecuteDataset(ConnStr, CommandType.Text, sqlcreat);
            // Both variables are reassigned for every table and every view, so no entity or column
            // list is shared between objects.
            TableEntity TableEntity;
            List<TableColume> TableColumes;
            // Every row carries the same DB_NAME(), so reading it from the first row is enough.
            if (dt.Tables[0].Rows.Count > 0)
            {
                // When the database has no user tables, this branch is skipped, and only the view
                // pass can set DataBaseCode.
                DataBaseCode = dt.Tables[0].Rows[0]["DatabaseName"].ToString();

                // Rows arrive ordered by d.name, so tables are added to the result alphabetically.
                foreach (DataRow dr in dt.Tables[0].Rows)
                {
                    TableEntity = new TableEntity();
                    // Every entity stores the database name, read again from its own row.
                    TableEntity.DataBaseCode = dr["DatabaseName"].ToString();
                    TableEntity.TableCode = dr["表名"].ToString();
                    //让表的注释和表名保持一致
                    if (dr["表说明"].ToString() == "")
                    {
                        // Example: a table Orders without an MS_Description gets TableName
                        // "Orders". With the description "Customer orders" it gets that text
                        // instead.
                        TableEntity.TableName = TableEntity.TableCode;
                    }
                    else
                    {
                        TableEntity.TableName = dr["表说明"].ToString();
                    }
                    // Single quotes in the table name are doubled before the name is placed into
                    // the literal.
                    TableColumes = new List<TableColume>();
                    //1.2 直接取数据库表中的字段
                    sqlcreat = string.Format("SELECT     \r\n" +
                          "                          表名= d.name  ,   \r\n" +
                          "                          表说明=   isnull(f.value,'')   ,   \r\n" +
                          "                          字段序号=a.colorder,   \r\n" +
                          "                          字段名=a.name,   \r\n" +
                          "                          标识=case   when   COLUMNPROPERTY(   a.id,a.name,'IsIdentity')=1   then   1 else  0   end,   \r\n" +
                          "                          主键=case   when   exists(SELECT   1   FROM   sysobjects   where   xtype='PK'   and   name   in   (   \r\n" +
                          "                          SELECT   name   FROM   sysindexes   WHERE   id   =   a.id   AND   indid   in(   \r\n" +
                          "                          SELECT   indid   FROM   sysindexkeys   WHERE   id   =   a.id   AND   colid=a.colid   \r\n" +
                          "                          )))   then   1   else   0   end,   \r\n" +
                          "                          类型=b.name,   \r\n" +
                          "                          长度=a.prec,   \r\n" +
                          "                          精度=COLUMNPROPERTY(a.id,a.name,'PRECISION'),   \r\n" +
                          "                          小数位数=isnull(COLUMNPROPERTY(a.id,a.name,'Scale'),0),   \r\n" +
                          "                          允许空=case   when   a.isnullable=1   then   1 else   0   end,   \r\n" +
                          "                          默认值=isnull(e.text,''),   \r\n" +
                          "                          字段说明=isnull(g.[value],'')   \r\n" +
                                                    "\r\n" +
                          "                          FROM   syscolumns   a   \r\n" +
                          "                          left   join   systypes   b   on   a.xtype=b.xusertype   \r\n" +
                          "                          inner   join   sysobjects   d   on   a.id=d.id     and   d.xtype='U'   and   d.status>=0   \r\n" +
                          "                          left   join   syscomments   e   on   a.cdefault=e.id   \r\n" +
                          "                          left   join   sysproperties   g   on   a.id=g.id   and   a.colid=g.smallid and g.name='MS_Description'       \r\n" +
                          "                          left   join   sysproperties   f   on   d.id=f.id   and   f.smallid=0 and f.name='MS_Description'   \r\n" +
                                                    "\r\n" +
                          "                          where   d.name='{0}'         --如果只查询指定表,加上此条件   \r\n" +
                          "                          order   by   a.id,a.colorder   ", dr["表名"].ToString().Replace("'", "''"));
                    // Results are ordered by colorder, so columns keep their declared order.
                    DataSet ds = SqlHelper.ExecuteDataset(ConnStr, CommandType.Text, sqlcreat);
                    // A table with no rows here still gets an empty list, not null, because
                    // TableColumes was created before the query.
                    foreach (DataRow drColume in ds.Tables[0].Rows)
                    {
                        TableColume ColumeInfo = new TableColume();
                        // The query also returns 表名, 表说明, 字段序号 and 精度, but only the fields copied
                        // below reach the TableColume.
                        ColumeInfo.Colume_Code = drColume["字段名"].ToString();
                        // The default text comes from syscomments through cdefault. Columns
                        // without a default get "" from isnull.
                        ColumeInfo.Colume_DefaultValue = drColume["默认值"].ToString();
                        //让表的注释和表名保持一致
                        if (drColume["字段说明"].ToString() == "")
                        {
                            // This mirrors the table fallback: a column with no MS_Description
                            // gets its own name as Colume_Name.
                            ColumeInfo.Colume_Name = ColumeInfo.Colume_Code;
                        }
                        else
                        {
                            ColumeInfo.Colume_Name = drColume["字段说明"].ToString();
                        }
                        // The type name comes from systypes, matched on the column's xtype.
                        ColumeInfo.Colume_Type = drColume["类型"].ToString();
                        // This is precision, so nvarchar(50) reports 50 here.
                        ColumeInfo.Colume_Length = drColume["长度"].ToString();
                        // Scale is wrapped in isnull(...,0), so a column that reports no scale
                        // gets "0" rather than an empty string.
                        ColumeInfo.Colume_Scale = drColume["小数位数"].ToString();
                        // Each flag is a 0 or 1 integer coming from a CASE expression.
                        ColumeInfo.Colume_IsNullAble = Convert.ToBoolean(drColume["允许空"]);
                        // The key flag is 1 when the column appears in an index whose name matches
                        // a PK object in sysobjects.
                        ColumeInfo.Colume_IsKey = Convert.ToBoolean(drColume["主键"]);
                        // The identity flag comes from COLUMNPROPERTY IsIdentity through the CASE
                        // expression.
                        ColumeInfo.Colume_Identity = Convert.ToBoolean(drColume["标识"]);
                        TableColumes.Add(ColumeInfo);
                        //是否有自增列
                        if (ColumeInfo.Colume_Identity == true)
                        {
                            // This only ever sets true. Several identity columns set it repeatedly
                            // to the same value, and a table with none keeps whatever a new
                            // TableEntity starts with.
                            TableEntity.IsIdentity = true;
                        }
                    }
                    // The list is attached after the loop, so TableColume holds every column of
                    // this table in colorder.
                    TableEntity.TableColume = TableColumes;
                    // Tables are appended before the view query runs, which keeps them ahead of
                    // every view in the result.
                    ListTableEntity.Add(TableEntity);
                }
            }
            //1.1 直接取数据库视图

            sqlcreat = "select " +
                  "  表名= d.name  , " +
                  "  表说明=   d.name," +
                "DB_NAME() AS [DatabaseName]"+
                  "  from sysobjects d "+
                  "  where d.xtype='V'   and   d.status>=0" +
                "  order by d.name";

            // In the view list, 表说明 is selected as d.name, so TableName is taken from the view
            // name and no view-level description is consulted.
            dt = SqlHelper.ExecuteDataset(ConnStr, CommandType.Text, sqlcreat);
            if (dt.Tables[0].Rows.Count > 0)
            {
                // This overwrites the table pass's value with the same DB_NAME(). It is the only
                // assignment when the database has views but no tables.
                DataBaseCode = dt.Tables[0].Rows[0]["DatabaseName"].ToString();

                // Views are appended after all tables, again in name order.
                foreach (DataRow dr in dt.Tables[0].Rows)
                {
                    TableEntity = new TableEntity();
                    TableEntity.DataBaseCode = dr["DatabaseName"].ToString();
                    TableEntity.TableCode = dr["表名"].ToString();
                    //让表的注释和表名保持一致
                    if (dr["表说明"].ToString() == "")
                    {
                        TableEntity.TableName = TableEntity.TableCode;
                    }
                    else
                    {
                        TableEntity.TableName = dr["表说明"].ToString();
                    }
                    // Marks the entity as a view. Entities built in the table loop never set this
                    // flag.
                    TableEntity.IsView = true;

                    // Here the column description is the column name itself, so every view
                    // column's Colume_Name equals its Colume_Code.
                    TableColumes = new List<TableColume>();
                    //1.2 直接取数据库表中的字段
                    sqlcreat = string.Format("SELECT     \r\n" +
                          "                          表名= d.name  ,   \r\n" +
                          "                          表说明=   d.name   ,   \r\n" +
                          "                          字段序号=a.colorder,   \r\n" +
                          "                          字段名=a.name,   \r\n" +
                          "                          标识=case   when   COLUMNPROPERTY(   a.id,a.name,'IsIdentity')=1   then   1 else  0   end,   \r\n" +
                          "                          主键=case   when   exists(SELECT   1   FROM   sysobjects   where   xtype='PK'   and   name   in   (   \r\n" +
                          "                          SELECT   name   FROM   sysindexes   WHERE   id   =   a.id   AND   indid   in(   \r\n" +
                          "                          SELECT   indid   FROM   sysindexkeys   WHERE   id   =   a.id   AND   colid=a.colid   \r\n" +
                          "                          )))   then   1   else   0   end,   \r\n" +
                          "                          类型=b.name,   \r\n" +
                          "                          长度=a.prec,   \r\n" +
                          "                          精度=COLUMNPROPERTY(a.id,a.name,'PRECISION'),   \r\n" +
                          "                          小数位数=isnull(COLUMNPROPERTY(a.id,a.name,'Scale'),0),   \r\n" +
                          "                          允许空=case   when   a.isnullable=1   then   1 else   0   end,   \r\n" +
                          "                          默认值=isnull(e.text,''),   \r\n" +
                          "                          字段说明=a.name   \r\n" +
                                                    "\r\n" +
                          "                          FROM   syscolumns   a   \r\n" +
                          "                          left   join   systypes   b   on   a.xtype=b.xusertype   \r\n" +
                          "                          inner   join   sysobjects   d   on   a.id=d.id     and   d.xtype='V'   and   d.status>=0   \r\n" +
                          "                          left   join   syscomments   e   on   a.cdefault=e.id   \r\n" +
                          "                          left   join   sysproperties   g   on   a.id=g.id   and   a.colid=g.smallid and g.name='MS_Description'       \r\n" +
                          "                          left   join   sysproperties   f   on   d.id=f.id   and   f.smallid=0 and f.name='MS_Description'   \r\n" +
                                                    "\r\n" +
                          "                          where   d.name='{0}'         --如果只查询指定表,加上此条件   \r\n" +
                          "                          order   by   a.id,a.colorder   ", dr["表名"].ToString().Replace("'", "''"));
                    // This uses the same query shape as for tables, limited to xtype 'V'. The view
                    // name is quote-doubled before it is formatted in.
                    DataSet ds = SqlHelper.ExecuteDataset(ConnStr, CommandType.Text, sqlcreat);
                    foreach (DataRow drColume in ds.Tables[0].Rows)
                    {
                        TableColume ColumeInfo = new TableColume();
                        ColumeInfo.Colume_Code = drColume["字段名"].ToString();
                        ColumeInfo.Colume_DefaultValue = drColume["默认值"].ToString();
                        //让表的注释和表名保持一致
                        if (drColume["字段说明"].ToString() == "")
                        {
                            ColumeInfo.Colume_Name = ColumeInfo.Colume_Code;
                        }
                        else
                        {
                            ColumeInfo.Colume_Name = drColume["字段说明"].ToString();
                        }
                        ColumeInfo.Colume_Type = drColume["类型"].ToString();
                        // Length, scale and the three flags are read the same way as for table
                        // columns.
                        ColumeInfo.Colume_Length = drColume["长度"].ToString();
                        ColumeInfo.Colume_Scale = drColume["小数位数"].ToString();
                        ColumeInfo.Colume_IsNullAble = Convert.ToBoolean(drColume["允许空"]);
                        ColumeInfo.Colume_IsKey = Convert.ToBoolean(drColume["主键"]);
                        ColumeInfo.Colume_Identity = Convert.ToBoolean(drColume["标识"]);
                        TableColumes.Add(ColumeInfo);
                        // In this version views do set IsIdentity when a column is marked as an
                        // identity.
                        if (ColumeInfo.Colume_Identity == true)
                        {
                            // A view column flagged by COLUMNPROPERTY IsIdentity marks the whole
                            // view entity.
                            TableEntity.IsIdentity = true;
                        }
                    }
                    // An empty result still leaves an empty column list on the view.
                    TableEntity.TableColume = TableColumes;
                    ListTableEntity.Add(TableEntity);
                }
            }

            // The result holds tables, then views. With neither, both the list and DataBaseCode
            // come back empty.
            return ListTableEntity;
        }
    }
}
