/*
 * Shows a form whose worker task starts once the form is shown. It logs the stored previous
 * argument and then each non-blank command-line argument to a grid, a list and the console. Each
 * logged argument is saved so the next run reads back the last one, and blank arguments get a
 * message and are skipped.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using NeteaseCloudMusic;
using NeteaseCloudMusic.Utils;

namespace Example
{
    /// <summary>
    /// 示例：把每个命令行参数从工作线程记入表格和列表，并记住最后一个
    /// </summary>
    public static class Example
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Form form = new Form { Text = "Example" };
            ListBox listBox = new ListBox { Dock = DockStyle.Fill };
            DataGridView dgv = new DataGridView { ColumnCount = 3, Dock = DockStyle.Top };
            // Adding the Fill list before the Top grid lets the grid dock first and the list take
            // the space left below it.
            form.Controls.Add(listBox);
            form.Controls.Add(dgv);
            void Log(string text)
            {
                dgv.AddRow(text);
                listBox.AddRow(text);
                Console.WriteLine(text);
            }
            form.Shown += (sender, e) => Task.Run(() =>
            {
                Log("上次参数：" + IniHelper.GetSetting("Example", "LastArgument"));
                foreach (string arg in args)
                {
                    if (arg.IsNullOrWhiteSpace())
                    {
                        Console.WriteLine("refused a blank argument");
                        Extent.ShowMsg("参数不能为空");
                        continue;
                    }
                    Log(arg);
                    IniHelper.WriteSetting("Example", "LastArgument", arg);
                }
            });
            Application.Run(form);
        }
    }
}
