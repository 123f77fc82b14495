/*
 * One reusable message window over message.html. Show records the reply callback, sends
 * ShowMessage to the page or holds it until the page has loaded, and shows the window. The page's
 * Response call hides the window and hands the reply to that callback once.
 */
using System;

namespace ELNONO.Forms
{
    /// <summary>
    /// メッセージフォーム
    /// </summary>
    public class MessageForm : BaseForm
    {
        public enum Type { INFO, ERROR, QUESTION }

        // 応答ハンドラ ("yes" / "no" / "ok")
        public delegate void ResponseHandler(string response);

        private static MessageForm instance;

        public static MessageForm Instance
        {
            get
            {
                // A modeless form the user closes is disposed, so the next access builds a fresh
                // one that loads the page again.
                if (instance == null || instance.IsDisposed)
                {
                    instance = new MessageForm();
                }
                return instance;
            }
        }

        private bool loaded = false;

        // 読み込み前に表示を頼まれたメッセージ
        private object[] pending;

        private ResponseHandler callback;

        private MessageForm() : base()
        {
            this.Text = "ELNONO Live";
            this.ui.Load("message.html", Properties.Resources.message);
        }

        /// <summary>
        /// メッセージを表示する（応答を待たない）
        /// </summary>
        public void Show(Type type, string title, string desc, string url = null, ResponseHandler callback = null)
        {
            // A callback still waiting from an earlier Show is replaced and never called.
            this.callback = callback;
            object[] message = new object[] { type.ToString(), title, desc, url };
            if (loaded)
            {
                Call("ShowMessage", message);
            }
            else
            {
                // Only the latest message waits: two Shows before loading leave just the second.
                pending = message;
            }
            Show();
            Activate();
        }

        protected override void OnLoadEnd()
        {
            base.OnLoadEnd();
            loaded = true;
            if (pending != null)
            {
                Call("ShowMessage", pending);
                pending = null;
            }
        }

        protected override void OnExecuteExternal(string func, object[] args)
        {
            base.OnExecuteExternal(func, args);

            if (func == "Response")
            {
                // The callback is cleared before the call, so the handler may call Show with a new
                // callback, and no reply reaches a handler twice.
                ResponseHandler handler = callback;
                callback = null;
                Hide();
                if (handler != null)
                {
                    handler(Convert.ToString(args[0]));
                }
            }
        }
    }
}
