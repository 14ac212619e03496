/*
 * Declares reading a database's tables from a connection string, also giving back a database code.
 */
using System.Collections.Generic;
using FenmeRex.DataAccess.Components;

namespace FenmeRex.DataAccess
{
    /// <summary>
    /// 数据库结构读取接口
    /// </summary>
    public interface IDataBase
    {
        List<TableEntity> GetDataBaseTable(string ConnStr, out string DataBaseCode);
    }
}
