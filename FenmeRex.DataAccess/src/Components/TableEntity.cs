/*
 * Describes one table or view: database code, table code and name, view and identity flags, and
 * its list of TableColume objects. DBHelp.GetDataBaseTable returns a list of these built by the
 * chosen IDataBase.
 */
using System.Collections.Generic;

namespace FenmeRex.DataAccess.Components
{
    /// <summary>
    /// 表实体类
    /// </summary>
    public class TableEntity
    {

        private string _DataBaseCode;
        private string _TableCode;
        private string _TableName;
        private bool _IsView;
        /// <summary>
        /// This table-level identity flag is separate from each column's Colume_Identity. Nothing
        /// here keeps the two in step.
        /// </summary>
        private bool _IsIdentity;

        /// <summary>
        /// _IsIdentity
        /// </summary>
        public bool IsIdentity
        {
            get { return _IsIdentity; }
            set { _IsIdentity = value; }
        }
        /// <summary>
        /// _IsView
        /// </summary>
        public bool IsView
        {
            get { return _IsView; }
            set { _IsView = value; }
        }
        /// <summary>
        /// _DataBaseCode
        /// </summary>
        public string DataBaseCode
        {
            get { return _DataBaseCode; }
            set { _DataBaseCode = value; }
        }
        /// <summary>
        /// TableCode
        /// </summary>
        public string TableCode
        {
            get { return _TableCode; }
            set { _TableCode = value; }
        }
        /// <summary>
        /// TableName
        /// </summary>
        public string TableName
        {
            get { return _TableName; }
            set { _TableName = value; }
        }
        /// <summary>
        /// The list starts empty rather than null, so callers can add columns at once. The setter
        /// can still replace it, including with null.
        /// </summary>
        private List<TableColume> _TableColume = new List<TableColume>();
        /// <summary>
        /// TableColume
        /// </summary>
        public List<TableColume> TableColume
        {
            get { return _TableColume; }
            set { _TableColume = value; }
        }
    }
}
