/*
 * Holds one column's description as plain settable values: code, name, type, length, scale,
 * default value, and flags for key, nullability and identity. TableEntity keeps a list of these,
 * and TableColumeToNet and TableColumeToSql extend the class with more strings. No property checks
 * or converts what it is given.
 */
namespace FenmeRex.DataAccess.Components
{
    /// <summary>
    /// 表字段实体类
    /// </summary>
    public class TableColume
    {
        private string _Colume_Code;
        private string _Colume_Name;
        private string _Colume_Type;
        /// <summary>
        /// Length and scale are held as strings, not numbers. A missing value therefore stays null,
        /// and any numeric use must parse it first.
        /// </summary>
        private string _Colume_Length;
        private string _Colume_Scale;
        private string _Colume_DefaultValue;
        /// <summary>
        /// The three flags start as false. A column whose key, null or identity data was never set
        /// reads as non-key, non-nullable and not identity.
        /// </summary>
        private bool _Colume_IsKey;
        private bool _Colume_IsNullAble;
        private bool _Colume_Identity;

        /// <summary>
        /// Colume_Code
        /// </summary>
        public string Colume_Code
        {
            get { return _Colume_Code; }
            set { _Colume_Code = value; }
        }
        /// <summary>
        /// Colume_Name
        /// </summary>
        public string Colume_Name
        {
            get { return _Colume_Name; }
            set { _Colume_Name = value; }
        }
        /// <summary>
        /// Colume_Type
        /// </summary>
        public string Colume_Type
        {
            get { return _Colume_Type; }
            set { _Colume_Type = value; }
        }
        /// <summary>
        /// Colume_Length
        /// </summary>
        public string Colume_Length
        {
            get { return _Colume_Length; }
            set { _Colume_Length = value; }
        }
        /// <summary>
        /// Colume_Scale
        /// </summary>
        public string Colume_Scale
        {
            get { return _Colume_Scale; }
            set { _Colume_Scale = value; }
        }
        /// <summary>
        /// Colume_DefaultValue
        /// </summary>
        public string Colume_DefaultValue
        {
            get { return _Colume_DefaultValue; }
            set { _Colume_DefaultValue = value; }
        }
        /// <summary>
        /// Colume_IsKey
        /// </summary>
        public bool Colume_IsKey
        {
            get { return _Colume_IsKey; }
            set { _Colume_IsKey = value; }
        }
        /// <summary>
        /// Colume_IsNullAble
        /// </summary>
        public bool Colume_IsNullAble
        {
            get { return _Colume_IsNullAble; }
            set { _Colume_IsNullAble = value; }
        }
        /// <summary>
        /// Colume_Identity
        /// </summary>
        public bool Colume_Identity
        {
            get { return _Colume_Identity; }
            set { _Colume_Identity = value; }
        }
    }
}
