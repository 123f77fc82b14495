/*
 * Base for windows that show one HTML page in an HtmlView filling the client area: the view's
 * load-complete and page-to-form calls reach virtual methods that subclasses override, and Call
 * sends calls the other way.
 */
using System;
using System.Windows.Forms;

namespace ELNONO.Forms
{
    /// <summary>
    /// HTMLページを表示するフォームの基底クラス
    /// </summary>
    public class BaseForm : Form
    {
        /// <summary>
        /// ページビュー
        /// </summary>
        protected HtmlView ui;

        public BaseForm()
        {
            ui = new HtmlView();
            ui.Dock = DockStyle.Fill;
            Controls.Add(ui);

            // Attached in the base constructor, which runs before a subclass constructor loads its
            // page, so the override is hooked up before any load can end.
            ui.OnLoadEnd += delegate (object sender, EventArgs e)
            {
                OnLoadEnd();
            };
            ui.OnExecuteExternal += delegate (string func, object[] args)
            {
                OnExecuteExternal(func, args);
            };
        }

        /// <summary>
        /// ページの読み込み完了
        /// </summary>
        protected virtual void OnLoadEnd()
        {
            // ページが求めるサイズにする
            this.ClientSize = ui.PageSize;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// ページからの関数呼び出し
        /// </summary>
        protected virtual void OnExecuteExternal(string func, object[] args)
        {
        }

        /// <summary>
        /// ページのスクリプト関数を呼ぶ
        /// </summary>
        public void Call(string func, params object[] args)
        {
            ui.Call(func, args);
        }
    }
}
