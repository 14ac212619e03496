using System.IO;
using System.Text;
using Antlr.StringTemplate;

namespace FenmeRex
{
    /// <summary>
    /// 模板加载: template name is read from the file folder + name + ".htm", so a name such as
    /// FrameWork\Data\DataProvider reads a file in a subfolder of the template folder.
    /// </summary>
    public class LoadFileHtm : StringTemplateLoader
    {
        private string _Folder;

        public LoadFileHtm(string folder)
        {
            _Folder = folder;
        }

        public override string LoadTemplate(string templateName)
        {
            return File.ReadAllText(_Folder + templateName + ".htm", Encoding.UTF8);
        }
    }
}
