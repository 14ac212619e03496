using System;
using System.Collections.Generic;
using FenmeRex.DataAccess.Components;

namespace FenmeRex
{
    /// <summary>
    /// 生成器接口
    /// </summary>
    public interface IBuildFile
    {
        /// <summary>
        /// 生成文件
        /// </summary>
        /// <param name="TableList">表列表</param>
        /// <param name="DataBaseCode">数据库类型</param>
        /// <param name="TemplateUrl">模板路径</param>
        /// <param name="SavePath">保存路径</param>
        /// <returns>是否生成成功</returns>
        Boolean BuildFile(List<TableEntity> TableList, String DataBaseCode, String TemplateUrl, String SavePath);
    }
}
