/*
 * Adds twelve string slots to a TableColume, including a .NET type, a default value, SqlDbType,
 * OleDbType and OracleDbType names, and several script and sink texts. Each slot is stored and
 * returned as-is. Because it inherits from TableColume, one object carries both the base column
 * data and these strings.
 */
namespace FenmeRex.DataAccess.Components
{
    /// <summary>
    /// 表字段实体类
    /// </summary>
    public class TableColumeToNet : TableColume
    {
        /// <summary>
        /// Every field here is a string and stays null until assigned. The type-name fields hold
        /// names as text rather than System.Data enum values, so callers compare or emit them as
        /// text.
        /// </summary>
        private string _NetColume_Type;
        private string _NetColume_DefaultValue;
        private string _NetColume_SqlDbType;
        private string _NetColume_OleDbType;
        private string _NetColume_OracleDbType;
        private string _NetColume_StringTrim;
        /// <summary>
        /// The lowercase c in Netcolume_ConvertString differs from the other NetColume_ members.
        /// Code that sets or reads this member by name must use this exact spelling.
        /// </summary>
        private string _Netcolume_ConvertString;
        /// <summary>
        /// From here on the fields carry no NetColume prefix. They are still plain strings with no
        /// link to the column's type fields.
        /// </summary>
        private string _ScriptCheckTitle;
        private string _ScriptCheckTitleSearch;
        private string _DefaultCsSink;
        private string _DefaultCsSearch;
        private string _ManagerCsSink;

        /// <summary>
        /// NetColume_OracleDbType
        /// </summary>
        public string NetColume_OracleDbType
        {
            get { return _NetColume_OracleDbType; }
            set { _NetColume_OracleDbType = value; }
        }
        /// <summary>
        /// ManagerCsSink
        /// </summary>
        public string ManagerCsSink
        {
            get { return _ManagerCsSink; }
            set { _ManagerCsSink = value; }
        }
        /// <summary>
        /// DefaultCsSearch
        /// </summary>
        public string DefaultCsSearch
        {
            get { return _DefaultCsSearch; }
            set { _DefaultCsSearch = value; }
        }
        /// <summary>
        /// DefaultCsSink
        /// </summary>
        public string DefaultCsSink
        {
            get { return _DefaultCsSink; }
            set { _DefaultCsSink = value; }
        }
        /// <summary>
        /// ScriptCheckTitleSearch
        /// </summary>
        public string ScriptCheckTitleSearch
        {
            get { return _ScriptCheckTitleSearch; }
            set { _ScriptCheckTitleSearch = value; }
        }
        /// <summary>
        /// ScriptCheckTitle
        /// </summary>
        public string ScriptCheckTitle
        {
            get { return _ScriptCheckTitle; }
            set { _ScriptCheckTitle = value; }
        }
        /// <summary>
        /// NetColume_OleDbType
        /// </summary>
        public string NetColume_OleDbType
        {
            get { return _NetColume_OleDbType; }
            set { _NetColume_OleDbType = value; }
        }
        /// <summary>
        /// Netcolume_ConvertString
        /// </summary>
        public string Netcolume_ConvertString
        {
            get { return _Netcolume_ConvertString; }
            set { _Netcolume_ConvertString = value; }
        }
        /// <summary>
        /// NetColume_StringTrim
        /// </summary>
        public string NetColume_StringTrim
        {
            get { return _NetColume_StringTrim; }
            set { _NetColume_StringTrim = value; }
        }
        /// <summary>
        /// NetColume_Type
        /// </summary>
        public string NetColume_Type
        {
            get { return _NetColume_Type; }
            set { _NetColume_Type = value; }
        }
        /// <summary>
        /// NetColume_DefaultValue
        /// </summary>
        public string NetColume_DefaultValue
        {
            get { return _NetColume_DefaultValue; }
            set { _NetColume_DefaultValue = value; }
        }
        /// <summary>
        /// NetColume_SqlDbType
        /// </summary>
        public string NetColume_SqlDbType
        {
            get { return _NetColume_SqlDbType; }
            set { _NetColume_SqlDbType = value; }
        }
    }
}
