/*
 * Keeps one shared wait window. SetCaption builds it on first use or when the old one was
 * disposed, updates its text, shows it and forces a repaint. Close only hides it, so later calls
 * reuse the same form.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Brivovo.Renmevio.Analysis.Controls.Assist
{
    /// <summary>
    /// 等待对话框
    /// </summary>
    public class DialogShow
    {
        private static readonly DialogShow _instance = new DialogShow();

        private Form _form;
        private Label _label;

        public static DialogShow Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// 显示对话框及其文字
        /// </summary>
        public void SetCaption(string caption)
        {
            // A disposed form cannot be shown again, so a new label and form replace it; the form
            // is fixed-size, without a control box and kept on top.
            if (_form == null || _form.IsDisposed)
            {
                _label = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
                _form = new Form
                {
                    FormBorderStyle = FormBorderStyle.FixedDialog,
                    ControlBox = false,
                    ShowInTaskbar = false,
                    StartPosition = FormStartPosition.CenterScreen,
                    Size = new Size(320, 100),
                    TopMost = true
                };
                _form.Controls.Add(_label);
            }
            // The caption goes both to the centred label and to the title bar.
            _label.Text = caption;
            _form.Text = caption;
            if (!_form.Visible)
                _form.Show();
            // Refresh paints at once, so the new text appears even while the calling thread is
            // busy and not pumping messages.
            _form.Refresh();
        }

        /// <summary>
        /// 隐藏对话框
        /// </summary>
        public void Close()
        {
            // Does nothing when the form was never created, is disposed or is already hidden.
            if (_form != null && !_form.IsDisposed && _form.Visible)
                _form.Hide();
        }
    }
}
