/*
 * Extends TableColume with SqlColume_Type and SqlColume_DefaultValue. These sit beside the
 * inherited Colume_Type and Colume_DefaultValue, so one column can hold both versions of its type
 * and default.
 */
namespace FenmeRex.DataAccess.Components
{
    /// <summary>
    /// 表字段实体类
    /// </summary>
    public class TableColumeToSql : TableColume
    {
        private string _SqlColume_Type;
        /// <summary>
        /// _SqlColume_Type
        /// </summary>
        public string SqlColume_Type
        {
            get { return _SqlColume_Type; }
            set { _SqlColume_Type = value; }
        }

        private string _SqlColume_DefaultValue;
        /// <summary>
        /// _SqlColume_DefaultValue
        /// </summary>
        public string SqlColume_DefaultValue
        {
            get { return _SqlColume_DefaultValue; }
            set { _SqlColume_DefaultValue = value; }
        }
    }
}
