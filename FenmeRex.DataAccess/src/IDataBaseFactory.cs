namespace FenmeRex.DataAccess
{
    /// <summary>
    /// 数据库工厂接口, DBHelp creates the factory by its type name.
    /// </summary>
    public interface IDataBaseFactory
    {
        IDataBase CreateDataBase();
    }
}
