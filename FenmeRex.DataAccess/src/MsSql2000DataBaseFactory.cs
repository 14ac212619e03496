/*
 * Factory returning a new MsSql2000, chosen by DBHelp when DBType is "MsSql2000DataBaseFactory".
 */
namespace FenmeRex.DataAccess
{
    public class MsSql2000DataBaseFactory : IDataBaseFactory
    {
        public IDataBase CreateDataBase()
        {
            return new MsSql2000();
        }
    }
}
