using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.OleDb;
using FenmeRex.DataAccess.Components;

namespace FenmeRex.DataAccess
{
    /// <summary>
    /// Picks the database implementation at runtime from a type name.
    /// </summary>
    public class DBHelp
    {
        /// <summary>
        /// DBType must be the simple name of a factory class in this namespace, such as
        /// "MsSql2005DataBaseFactory". An unknown name throws when the type is loaded.
        /// </summary>
        public List<FenmeRex.DataAccess.Components.TableEntity> GetDataBaseTable(string ConnStr, string DBType, out string DataBaseCode)
        {
            // The assembly is looked up by the name "FenmeRex.DataAccess", and the created
            // type must implement IDataBaseFactory or the cast fails.
            IDataBaseFactory _DataBaseFactory = (IDataBaseFactory)Activator.CreateInstance("FenmeRex.DataAccess", string.Format("FenmeRex.DataAccess.{0}", DBType)).Unwrap();
            IDataBase _DataBase = _DataBaseFactory.CreateDataBase();
            return _DataBase.GetDataBaseTable(ConnStr, out DataBaseCode);
        }
    }
}
