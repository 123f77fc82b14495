/*
 * Hands the first argument, the launch URI, to the shared ELNONO session before any form opens,
 * then runs LoginForm as the main window until it closes.
 */
using System;
using System.Windows.Forms;

using ELNONO.Forms;

namespace ELNONO
{
    static class Program
    {
        /// <summary>
        /// 起動。第1引数はブラウザのリンクから渡されるURI（user_id, access_token）
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                Classes.ELNONO.Instance.SetUriParams(args[0]);
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new LoginForm());
        }
    }
}
