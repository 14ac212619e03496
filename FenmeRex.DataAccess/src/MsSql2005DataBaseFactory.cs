/*
 * Factory returning a new MsSql2005, chosen by DBHelp when DBType is "MsSql2005DataBaseFactory".
 */
namespace FenmeRex.DataAccess
{
    public class MsSql2005DataBaseFactory : IDataBaseFactory
    {
        public IDataBase CreateDataBase()
        {
            return new MsSql2005();
        }
    }
}
