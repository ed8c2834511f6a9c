/*
 * Lets tests drive forms through reflection by reading a field, calling a handler, or finding the
 * newest open form of a type; passing a Type reaches static members.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace tests
{
    /// <summary>
    /// 测试里像用户一样操作窗体：读私有控件、触发按钮的处理方法、找打开的窗体
    /// </summary>
    public static class Ui
    {
        /// <summary>
        /// Covers private and static members, so private controls resolve too.
        /// </summary>
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static T Get<T>(object target, string name)
        {
            // For a Type argument, null is passed as the instance, so only static fields work.
            Type t = target as Type ?? target.GetType();
            return (T)t.GetField(name, All).GetValue(target is Type ? null : target);
        }

        /// <summary>调用窗体的事件处理方法，如 Click(form, "btn_KT_Click")</summary>
        public static object Click(object target, string handler)
        {
            Type t = target as Type ?? target.GetType();
            MethodInfo m = t.GetMethod(handler, All);
            // Two-parameter handlers get a null sender and EventArgs.Empty; others get no
            // arguments.
            object[] args = m.GetParameters().Length == 2 ? new object[] { null, EventArgs.Empty } : new object[0];
            return m.Invoke(target is Type ? null : target, args);
        }

        /// <summary>已打开的某类窗体（最后打开的）</summary>
        public static T Open<T>() where T : Form
        {
            T found = null;
            // No break on a match, so the last match in OpenForms wins; null if none.
            foreach (Form f in Application.OpenForms)
            {
                if (f is T)
                {
                    found = (T)f;
                }
            }
            return found;
        }
    }
}
