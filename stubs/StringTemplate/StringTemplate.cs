// Stand-in for the StringTemplate 2 library (Antlr.StringTemplate), which no registry serves. It holds
// only the members that FenmeRex calls and hands the rendering on to Domemtech.StringTemplate4, with
// '$' as the expression delimiter.
using System;
using System.Collections.Generic;

namespace Antlr.StringTemplate
{
    /// <summary>
    /// Gives the text of a template by its name.
    /// </summary>
    public abstract class StringTemplateLoader
    {
        public abstract string LoadTemplate(string templateName);
    }

    /// <summary>
    /// Templates whose text comes from one loader.
    /// </summary>
    public class StringTemplateGroup
    {
        private readonly StringTemplateLoader _Loader;

        public StringTemplateGroup(string name, StringTemplateLoader templateLoader, Type lexer)
        {
            _Loader = templateLoader;
        }

        public StringTemplate GetInstanceOf(string name)
        {
            return new StringTemplate(_Loader.LoadTemplate(name));
        }
    }

    /// <summary>
    /// A template and the attributes set on it. Setting an attribute that is already set adds the
    /// value to it, so the attribute becomes a list.
    /// </summary>
    public class StringTemplate
    {
        private readonly string _Text;
        private readonly Dictionary<string, List<object>> _Attributes = new Dictionary<string, List<object>>();

        public StringTemplate(string text)
        {
            _Text = text;
        }

        public IDictionary<string, List<object>> Attributes
        {
            get { return _Attributes; }
        }

        public void SetAttribute(string name, object value)
        {
            List<object> values;
            if (!_Attributes.TryGetValue(name, out values))
            {
                values = new List<object>();
                _Attributes.Add(name, values);
            }
            values.Add(value);
        }

        public override string ToString()
        {
            Antlr4.StringTemplate.Template template = new Antlr4.StringTemplate.Template(_Text, '$', '$');
            foreach (KeyValuePair<string, List<object>> attribute in _Attributes)
            {
                foreach (object value in attribute.Value)
                {
                    template.Add(attribute.Key, value);
                }
            }
            return template.Render();
        }
    }
}

namespace Antlr.StringTemplate.Language
{
    /// <summary>
    /// Names the '$...$' expression syntax; the templates are read with it.
    /// </summary>
    public class DefaultTemplateLexer
    {
    }
}
