using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace FenmeRex.Tests
{
    /// <summary>
    /// Answers the program's modal dialogs as a user would, from a timer that ticks inside their
    /// message loops: an input box gets the given text and OK, a message box gets OK. The text
    /// that each input box offered and the caption of each message box are kept.
    /// </summary>
    public sealed class DialogAnswers : IDisposable
    {
        private readonly Timer _Timer = new Timer { Interval = 50 };
        public readonly List<string> Captions = new List<string>();
        public readonly List<string> Offered = new List<string>();

        public DialogAnswers(string input)
        {
            _Timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.AcceptButton != null).ToList())
                {
                    TextBox box = form.Controls.OfType<TextBox>().FirstOrDefault();
                    if (box != null)
                    {
                        Offered.Add(box.Text);
                        box.Text = input;
                    }
                    else Captions.Add(form.Text);
                    form.AcceptButton.PerformClick();
                }
            };
            _Timer.Start();
        }

        public void Dispose()
        {
            _Timer.Dispose();
        }
    }
}
