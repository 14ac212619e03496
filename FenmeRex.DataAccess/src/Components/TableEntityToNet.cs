/*
 * Extends TableEntity with a return-type string and four TableColumeToNet lists: all columns, key
 * columns, identity columns and non-identity columns. The class only stores these. Nothing here
 * fills the subsets or keeps them consistent with the inherited TableColume list.
 */
using System.Collections.Generic;

namespace FenmeRex.DataAccess.Components
{
    /// <summary>
    /// 表实体类
    /// </summary>
    public class TableEntityToNet : TableEntity
    {
        /// <summary>
        /// Unlike the inherited column list, these four lists start null. Callers must assign them
        /// before adding to or looping over them.
        /// </summary>
        private List<TableColumeToNet> _TableColumeToNets;
        private List<TableColumeToNet> _TableColumeToNets_Key;
        private List<TableColumeToNet> _TableColumeToNets_Identity;
        private List<TableColumeToNet> _TableColumeToNets_NoIdentity;
        private string _ReturnType;
        /// <summary>
        /// ReturnType
        /// </summary>
        public string ReturnType
        {
            get { return _ReturnType; }
            set { _ReturnType = value; }
        }
        /// <summary>
        /// TableColumeToNets
        /// </summary>
        public List<TableColumeToNet> TableColumeToNets
        {
            get { return _TableColumeToNets; }
            set { _TableColumeToNets = value; }
        }
        public List<TableColumeToNet> TableColumeToNets_Key
        {
            get { return _TableColumeToNets_Key; }
            set { _TableColumeToNets_Key = value; }
        }
        public List<TableColumeToNet> TableColumeToNets_Identity
        {
            get { return _TableColumeToNets_Identity; }
            set { _TableColumeToNets_Identity = value; }
        }
        public List<TableColumeToNet> TableColumeToNets_NoIdentity
        {
            get { return _TableColumeToNets_NoIdentity; }
            set { _TableColumeToNets_NoIdentity = value; }
        }
    }
}
