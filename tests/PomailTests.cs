extern alias pomail;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    public class PomailTests
    {
        static object Field(object o, string name) => o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        static void OpenForm()
        {
            var form = new pomail::pomail.FormMain(ProgramDomain.Get("file"));
            ProgramDomain.Set("result", ((TextBox)Field(form, "textBoxTo")).Text + "|" + ((TextBox)Field(form, "textBoxSubject")).Text + "|" + ((Button)Field(form, "buttonOK")).Enabled);
        }

        [Fact]
        public void StartShowsFile()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "件名\r\n本文\r\n", System.Text.Encoding.GetEncoding("Shift_JIS"));
            Assert.Equal("memo@localhost|件名|True", ProgramDomain.Run("pomail.exe", OpenForm, "file", file));
        }
    }
}
