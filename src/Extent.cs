/*
 * Extension helpers for WinForms controls: AddRow appends a timestamped log entry to a
 * DataGridView or ListBox, and when called from another thread it hands the work to the control's
 * UI thread through Invoke with the matching delegate and worker method. InputValue and
 * ButtonClick drive HTML elements and show a ShowMsg prompt instead when the element is null, and
 * IsNullOrWhiteSpace wraps the framework check as an extension.
 */
using System;
using System.Windows.Forms;

namespace NeteaseCloudMusic
{
    /// <summary>
    /// 扩展类
    /// </summary>
    public static class Extent
    {
        /// <summary>
        /// Delegate signatures that let AddRow pass the worker methods to Control.Invoke; each
        /// parameter list must match AddListItemFunc or AddDataGridViewRowFunc, or the invoke fails
        /// at run time.
        /// </summary>
        public delegate void AddListItemHandle(ListBox listBox, string Content);
        public delegate void DataGridViewRow(DataGridView dgv, string Content);
        /// <summary>
        ///  DataGridView添加行
        /// </summary>
        public static void AddDataGridViewRowFunc(DataGridView dgv, string Content)
        {
            // Only column indexes 1 and 2 are written and column 0 is left untouched, so the grid
            // needs at least three columns; the new row is then selected and scrolled to the top
            // of the visible area.
            dgv.ClearSelection();
            int rowIndex = dgv.Rows.Add();
            dgv.Rows[rowIndex].Cells[1].Value = DateTime.Now.ToString("HH:mm:ss");
            dgv.Rows[rowIndex].Cells[2].Value = Content;
            dgv.Rows[rowIndex].Selected = true;
            dgv.FirstDisplayedScrollingRowIndex = rowIndex;
        }
        /// <summary>
        /// DataGridView添加行
        /// </summary>
        /// <param name="Content">文本</param>
        public static void AddRow(this DataGridView dgv, string Content)
        {
            // From a non-UI thread the same steps run on the control's own thread through a
            // blocking Invoke; the else branch repeats them inline.
            if (dgv.InvokeRequired)
            {
                dgv.Invoke(new DataGridViewRow(AddDataGridViewRowFunc), new object[] { dgv, Content });
            }
            else
            {
                dgv.ClearSelection();
                int rowIndex = dgv.Rows.Add();
                dgv.Rows[rowIndex].Cells[1].Value = DateTime.Now.ToString("HH:mm:ss");
                dgv.Rows[rowIndex].Cells[2].Value = Content;
                dgv.Rows[rowIndex].Selected = true;
                dgv.FirstDisplayedScrollingRowIndex = rowIndex;
            }
        }
        /// <summary>
        /// ListBox添加条目，时间在前
        /// </summary>
        /// <param name="Content">文本</param>
        public static void AddListItemFunc(ListBox listBox, string Content)
        {
            listBox.ClearSelected();
            // Items.Add returns the new item's index, and selecting that index scrolls it into
            // view; for example, Content "done" added at 14:03:27 becomes "14:03:27 done".
            int Index = listBox.Items.Add(DateTime.Now.ToString("HH:mm:ss") + " " + Content);
            listBox.SelectedIndex = Index;
        }
        public static void AddRow(this ListBox listBox, string Content)
        {
            if (listBox.InvokeRequired)
            {
                listBox.Invoke(new AddListItemHandle(AddListItemFunc), new object[] {listBox, Content });
            }
            else
            {
                listBox.ClearSelected();
                int Index = listBox.Items.Add(DateTime.Now.ToString("HH:mm:ss") + " " + Content);
                listBox.SelectedIndex = Index;
            }
        }
        /// <summary>
        /// 给标签赋值
        /// </summary>
        public static bool InputValue(this HtmlElement element, string value)
        {
            // A null element produces a login prompt message box and a false result instead of an
            // exception, so callers can stop on false.
            if (element == null)
            {
                Extent.ShowMsg("请先登录");
                return false;
            }
            element.SetAttribute("value", value);
            // Blocks the calling thread for 100 ms after setting the value before reporting
            // success.
            System.Threading.Thread.Sleep(100);
            return true;
        }
        /// <summary>
        /// 点击按钮
        /// </summary>
        public static bool ButtonClick(this HtmlElement element)
        {
            if (element == null)
            {
                Extent.ShowMsg("请先登录");
                return false;
            }
            // Calls the element's click member through the DOM, then pauses the calling thread 100
            // ms just as InputValue does.
            element.InvokeMember("click");
            System.Threading.Thread.Sleep(100);
            return true;
        }
        /// <summary>
        /// 弹出提示消息
        /// </summary>
        public static DialogResult ShowMsg(string text, string caption= "提示", MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.Asterisk)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }
        /// <summary>
        /// 判断字符串是否为null或空白字符
        /// </summary>
        public static bool IsNullOrWhiteSpace(this string str)
        {
            // Because this is an extension method, it can be called on a null reference; null, ""
            // and "   " all give true.
            if (string.IsNullOrWhiteSpace(str))
                return true;
            return false;
        }
    }
}
