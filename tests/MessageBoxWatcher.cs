/*
 * Answers message boxes from a background thread. It polls the open forms, picks out message box
 * windows by their private form type, records each box's text once and closes the box with the
 * chosen result. Callers read the collected texts through Texts or WaitFor, and Dispose stops and
 * joins the polling thread.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace tests
{
    /// <summary>
    /// 测试时代替用户应答程序弹出的 MessageBox（任何线程弹出的都可以），并记下提示文字。
    /// 用法：using (var boxes = new MessageBoxWatcher(DialogResult.Yes)) { ... } 之后读 boxes.Texts。
    /// </summary>
    public sealed class MessageBoxWatcher : IDisposable
    {
        /// <summary>
        /// The private box type and its text field are found by reflection, so these lookups depend
        /// on the Windows Forms implementation in use.
        /// </summary>
        static readonly Type BoxType = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic);
        static readonly FieldInfo TextField = BoxType.GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);

        readonly List<string> texts = new List<string>();
        readonly DialogResult answer;
        readonly Thread thread;
        volatile bool stop;

        public MessageBoxWatcher(DialogResult answer = DialogResult.OK)
        {
            this.answer = answer;
            // A background thread cannot keep the process alive if Dispose is never reached.
            thread = new Thread(Watch) { IsBackground = true };
            thread.Start();
        }

        /// <summary>已应答的提示文字，按出现顺序</summary>
        public List<string> Texts
        {
            // Returns a copy taken under the lock, so callers can enumerate it while the watcher
            // thread keeps adding.
            get { lock (texts) { return new List<string>(texts); } }
        }

        /// <summary>等到至少 count 个提示出现，最多等 seconds 秒</summary>
        public List<string> WaitFor(int count, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (Texts.Count < count && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            // Returns whatever arrived, even after a timeout; callers check the count themselves.
            return Texts;
        }

        void Watch()
        {
            HashSet<Form> answered = new HashSet<Form>();
            while (!stop)
            {
                List<Form> forms = new List<Form>();
                try
                {
                    // OpenForms is copied first because enumerating it can throw while another
                    // thread opens or closes a form. On such an error the pass is retried after 20
                    // ms.
                    foreach (Form f in Application.OpenForms)
                    {
                        forms.Add(f);
                    }
                }
                catch (Exception)
                {
                    Thread.Sleep(20);
                    continue;
                }
                foreach (Form f in forms)
                {
                    // The handle must exist before BeginInvoke can be used, and the answered set
                    // stops a box from being recorded twice while it is still closing.
                    if (f == null || f.GetType() != BoxType || answered.Contains(f) || !f.IsHandleCreated)
                    {
                        continue;
                    }
                    answered.Add(f);
                    lock (texts)
                    {
                        texts.Add((string)TextField.GetValue(f));
                    }
                    Form box = f;
                    // The result is set on the box's own thread, and setting DialogResult on a
                    // modal form closes it.
                    box.BeginInvoke((MethodInvoker)delegate { box.DialogResult = answer; });
                }
                Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            // stop is volatile so the loop sees the change, and Join waits until the current pass
            // ends.
            stop = true;
            thread.Join();
        }
    }
}
