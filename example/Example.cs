using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using NeteaseCloudMusic;

namespace Example
{
    /// <summary>
    /// 示例：把每个命令行参数从工作线程记入表格和列表
    /// </summary>
    public static class Example
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Form form = new Form { Text = "Example" };
            ListBox listBox = new ListBox { Dock = DockStyle.Fill };
            DataGridView dgv = new DataGridView { ColumnCount = 3, Dock = DockStyle.Top };
            form.Controls.Add(listBox);
            form.Controls.Add(dgv);
            form.Shown += (sender, e) => Task.Run(() =>
            {
                foreach (string arg in args)
                {
                    if (arg.IsNullOrWhiteSpace())
                    {
                        Console.WriteLine("refused a blank argument");
                        Extent.ShowMsg("参数不能为空");
                        continue;
                    }
                    dgv.AddRow(arg);
                    listBox.AddRow(arg);
                    Console.WriteLine("logged " + arg);
                }
            });
            Application.Run(form);
        }
    }
}
