using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace RSDownloader2.Localization
{
    /// <summary>
    /// Holds the texts of one language file: &lt;language&gt;&lt;text key="..."&gt;...&lt;/text&gt;&lt;/language&gt;.
    /// A control's key is its form's name, its own name and "_text", joined by "_".
    /// </summary>
    public class LocalizationManager
    {
        private Dictionary<string, string> _texts = new Dictionary<string, string>();

        /// <summary>
        /// Loads the language file; a relative path is taken from the program's folder.
        /// </summary>
        public void LoadLanguage(string file)
        {
            Dictionary<string, string> texts = new Dictionary<string, string>();
            try
            {
                XmlDocument document = new XmlDocument();
                document.Load(Path.Combine(Program.AppFolder, file));
                foreach (XmlElement text in document.DocumentElement.GetElementsByTagName("text"))
                {
                    texts[text.GetAttribute("key")] = text.InnerText;
                }
                _texts = texts;
            }
            catch (Exception e)
            {
                Trace.WriteLine("Couldn't load language " + file + "@" + e);
            }
        }

        /// <summary>
        /// The text for the key, or the key itself when the language has none.
        /// </summary>
        public string Translate(string key)
        {
            string text;
            return _texts.TryGetValue(key, out text) ? text : key;
        }

        /// <summary>
        /// Sets the text of the control and of every control on it that the language has a text for.
        /// </summary>
        public void TranslateControlTexts(Control control)
        {
            Form form = control.FindForm();
            string prefix = (form == null ? control.Name : form.Name) + "_";
            if (control == form)
            {
                Translate(control, prefix + "_text");
            }
            TranslateChildren(control, prefix);
        }

        private void TranslateChildren(Control parent, string prefix)
        {
            foreach (Control child in parent.Controls)
            {
                Translate(child, prefix + child.Name + "_text");
                TranslateChildren(child, prefix);
            }
        }

        private void Translate(Control control, string key)
        {
            string text;
            if (_texts.TryGetValue(key, out text))
            {
                control.Text = text;
            }
        }
    }
}
