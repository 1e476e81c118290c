using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace DUCX.Files
{
    /// <summary>
    /// Runs a named method of a control on the control's own thread, from any thread. A call from
    /// another thread made before the control has a window runs once the window is made; a
    /// disposed control, or one without a window called on its own thread, is skipped.
    /// </summary>
    public static class SafeInvokeHelper
    {
        public static object Invoke(Control _control, string _methodName, params object[] _args)
        {
            MethodInfo method = _control.GetType()
                .GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .First(m => m.Name == _methodName && m.GetParameters().Length == _args.Length);
            Func<object> call = () => method.Invoke(_control, _args);

            if (_control.IsDisposed)
            {
                return null;
            }

            // Mono answers InvokeRequired with false on every thread while the window is being
            // made. A thread that has made no control has no Windows Forms context, so it is not
            // the control's thread either.
            if (!_control.InvokeRequired && SynchronizationContext.Current is WindowsFormsSynchronizationContext)
            {
                return _control.IsHandleCreated ? call() : null;
            }

            if (_control.IsHandleCreated)
            {
                return _control.EndInvoke(_control.BeginInvoke(call));
            }

            // Posted once the window exists; the flag keeps a handle made meanwhile from running it twice.
            int posted = 0;
            EventHandler whenMade = null;
            whenMade = (sender, e) =>
            {
                _control.HandleCreated -= whenMade;
                if (Interlocked.Exchange(ref posted, 1) == 0) _control.BeginInvoke(call);
            };
            _control.HandleCreated += whenMade;
            if (_control.IsHandleCreated) whenMade(_control, EventArgs.Empty);

            return null;
        }
    }
}
