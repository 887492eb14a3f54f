// Stand-in for Caliburn.Micro 1.x, used because Caliburn.Micro is not served. Message.Attach is the
// attached property that joins an element's event to a method of the view model (the element's
// DataContext), in the form "[Event Name] = [Action Method]" or "[Event Name] = [Action Method($eventArgs)]";
// $eventArgs passes the event's arguments.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text.RegularExpressions;
using System.Windows;

namespace Caliburn.Micro
{
    public static class Message
    {
        public static readonly DependencyProperty AttachProperty =
            DependencyProperty.RegisterAttached("Attach", typeof(string), typeof(Message), new PropertyMetadata(null, OnAttachChanged));

        /// <summary>
        /// Only one "[Event X] = [Action Y(...)]" message is read, unlike Caliburn.Micro, which
        /// also accepts several messages separated by semicolons, and the short form naming just
        /// the method on the element's default event.
        /// </summary>
        private static readonly Regex Form = new Regex(@"^\s*\[Event\s+(\w+)\]\s*=\s*\[Action\s+(\w+)\s*(?:\(([^)]*)\))?\s*\]\s*$");

        public static string GetAttach(DependencyObject d)
        {
            return (string)d.GetValue(AttachProperty);
        }

        public static void SetAttach(DependencyObject d, string value)
        {
            d.SetValue(AttachProperty, value);
        }

        private static void OnAttachChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var text = e.NewValue as string;
            var element = d as FrameworkElement;
            if (text == null || element == null)
            {
                return;
            }
            Match m = Form.Match(text);
            if (!m.Success)
            {
                throw new FormatException("Message.Attach: cannot read \"" + text + "\".");
            }
            EventInfo ev = element.GetType().GetEvent(m.Groups[1].Value);
            if (ev == null)
            {
                throw new ArgumentException("Message.Attach: " + element.GetType().Name + " has no event " + m.Groups[1].Value + ".");
            }
            var parameters = m.Groups[3].Success && m.Groups[3].Value.Trim().Length > 0
                ? m.Groups[3].Value.Split(',').Select(p => p.Trim()).ToArray()
                : new string[0];
            var trigger = new Trigger(element, m.Groups[2].Value, parameters);
            ev.AddEventHandler(element, Delegate.CreateDelegate(ev.EventHandlerType, trigger, typeof(Trigger).GetMethod("Fire")));
        }

        private class Trigger
        {
            private readonly FrameworkElement element;
            private readonly string action;
            private readonly string[] parameters;

            internal Trigger(FrameworkElement element, string action, string[] parameters)
            {
                this.element = element;
                this.action = action;
                this.parameters = parameters;
            }

            public void Fire(object sender, EventArgs e)
            {
                object model = element.DataContext;
                if (model == null)
                {
                    return;
                }
                MethodInfo method = model.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                    .FirstOrDefault(x => x.Name == action && x.GetParameters().Length == parameters.Length);
                if (method == null)
                {
                    throw new MissingMethodException(model.GetType().FullName, action);
                }
                // Parameters other than $eventArgs are passed as raw text, unlike Caliburn.Micro,
                // which also resolves $source, $dataContext, element names and literals converted
                // to the parameter types.
                object[] args = parameters.Select(p => p == "$eventArgs" ? (object)e : p).ToArray();
                try
                {
                    method.Invoke(model, args);
                }
                catch (TargetInvocationException ex)
                {
                    ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                }
            }
        }
    }
}
