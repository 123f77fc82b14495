// Stand-in for the embedded browser engine that runs the forms' HTML pages. No such engine runs
// under Mono, so this view does not render the page: it lists each call the form makes to the page
// as "Function(JSON arguments)", and its input line takes what the page would send to the form,
// "Function [JSON array]", raised as OnExecuteExternal on Enter.
using System;
using System.Drawing;
using System.Web.Script.Serialization;
using System.Windows.Forms;

namespace ELNONO.Forms
{
    public delegate void ExecuteExternalHandler(string func, object[] args);

    public class HtmlView : Panel
    {
        /// <summary>
        /// ページからフォームの関数が呼ばれた
        /// </summary>
        public event ExecuteExternalHandler OnExecuteExternal;

        /// <summary>
        /// ページの読み込み完了
        /// </summary>
        public event EventHandler OnLoadEnd;

        /// <summary>
        /// ページが求めるサイズ
        /// </summary>
        public Size PageSize { get { return new Size(420, 360); } }

        /// <summary>
        /// ページが受け取った呼び出しの一覧
        /// </summary>
        public ListBox.ObjectCollection Calls { get { return list.Items; } }

        private readonly ListBox list = new ListBox();
        private readonly TextBox input = new TextBox();
        private readonly JavaScriptSerializer json = new JavaScriptSerializer();
        private bool loadPending = false;

        public HtmlView()
        {
            list.Dock = DockStyle.Fill;
            list.HorizontalScrollbar = true;
            input.Dock = DockStyle.Bottom;
            input.KeyDown += delegate (object sender, KeyEventArgs e)
            {
                if (e.KeyCode != Keys.Enter) return;
                e.SuppressKeyPress = true;
                string line = input.Text;
                input.Clear();
                Execute(line);
            };
            Controls.Add(list);
            Controls.Add(input);
        }

        /// <summary>
        /// ページを読み込む。完了はウィンドウができた後にメッセージループから通知する
        /// </summary>
        public void Load(string name, string html)
        {
            list.Items.Add("Load " + name + " (" + (html ?? "").Length + " chars)");
            loadPending = true;
            if (IsHandleCreated) BeginInvoke(new MethodInvoker(LoadEnd));
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (loadPending) BeginInvoke(new MethodInvoker(LoadEnd));
        }

        private void LoadEnd()
        {
            if (!loadPending) return;
            loadPending = false;
            if (OnLoadEnd != null) OnLoadEnd(this, EventArgs.Empty);
        }

        /// <summary>
        /// ページのスクリプト関数を呼ぶ
        /// </summary>
        public void Call(string func, params object[] args)
        {
            string[] values = Array.ConvertAll(args, a => json.Serialize(a));
            list.Items.Add(func + "(" + string.Join(",", values) + ")");
            list.Invalidate();
        }

        /// <summary>
        /// ページからの呼び出し "Function [JSON array]" をフォームに渡す
        /// </summary>
        public void Execute(string line)
        {
            line = line.Trim();
            int space = line.IndexOf(' ');
            string func = space < 0 ? line : line.Substring(0, space);
            object[] args = space < 0 ? new object[0] : json.Deserialize<object[]>(line.Substring(space + 1));
            if (OnExecuteExternal != null) OnExecuteExternal(func, args);
        }
    }
}
