using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace DUCX.Files
{
    /// <summary>
    /// Runs a named method of a control on the control's own thread, from any thread. A control
    /// without a window, or already disposed, is skipped.
    /// </summary>
    public static class SafeInvokeHelper
    {
        public static object Invoke(Control _control, string _methodName, params object[] _args)
        {
            MethodInfo method = _control.GetType()
                .GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .First(m => m.Name == _methodName && m.GetParameters().Length == _args.Length);

            if (_control.IsDisposed || !_control.IsHandleCreated)
            {
                return null;
            }

            if (_control.InvokeRequired)
            {
                return _control.Invoke(new Func<object>(() => method.Invoke(_control, _args)));
            }

            return method.Invoke(_control, _args);
        }
    }
}
