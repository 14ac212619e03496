/*
 * Factory returning a new AccessDB, chosen by DBHelp when DBType is "AccessDataBaseFactory".
 */
namespace FenmeRex.DataAccess
{
    public class AccessDataBaseFactory : IDataBaseFactory
    {
        public IDataBase CreateDataBase()
        {
            return new AccessDB();
        }
    }
}
