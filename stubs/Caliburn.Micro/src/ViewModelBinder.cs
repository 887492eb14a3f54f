// Stand-in for Caliburn.Micro 1.x, used because Caliburn.Micro is not served. ViewModelBinder sets
// the view's DataContext to the view model and binds the view's named elements (x:Name) to the
// view model's members of the same name: a Button or MenuItem calls the method; a CheckBox or
// RadioButton, TextBox, TextBlock, ProgressBar, list (ItemsControl; a selector also binds
// SelectedItem to "Selected" + the name without its final "s") or other content element (Label...)
// shows the property. Elements with Message.Attach, or whose property is already bound, are left alone.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Caliburn.Micro
{
    internal static class ViewModelBinder
    {
        internal static void Bind(object model, object view)
        {
            var root = view as FrameworkElement;
            if (root == null)
            {
                return;
            }
            root.DataContext = model;
            Type modelType = model.GetType();

            foreach (var element in NamedElements(root))
            {
                if (Message.GetAttach(element) != null)
                {
                    continue;
                }
                string name = element.Name;

                if ((element is ButtonBase && !(element is ToggleButton)) || element is MenuItem)
                {
                    // Only parameterless void methods are bound, and no Can-prefixed guard
                    // property drives IsEnabled, unlike Caliburn.Micro's action conventions.
                    var method = modelType.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == 0 && m.ReturnType == typeof(void));
                    if (method != null)
                    {
                        var action = (Action)Delegate.CreateDelegate(typeof(Action), model, method);
                        if (element is MenuItem)
                            ((MenuItem)element).Click += (s, e) => action();
                        else
                            ((ButtonBase)element).Click += (s, e) => action();
                    }
                    continue;
                }

                // Only a top-level property of the exact name is found, whereas Caliburn.Micro
                // also reads underscores in a name as a path into nested properties.
                var property = modelType.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
                if (property == null)
                {
                    continue;
                }
                if (element is ToggleButton)
                    SetBinding(element, ToggleButton.IsCheckedProperty, property);
                else if (element is ProgressBar)
                    SetBinding(element, RangeBase.ValueProperty, property);
                else if (element is TextBox)
                    SetBinding(element, TextBox.TextProperty, property, UpdateSourceTrigger.PropertyChanged);
                else if (element is TextBlock)
                    SetBinding(element, TextBlock.TextProperty, property);
                else if (element is ItemsControl)
                {
                    SetBinding(element, ItemsControl.ItemsSourceProperty, property, UpdateSourceTrigger.Default, BindingMode.OneWay);
                    // The selection property is found only by dropping a final s and prefixing
                    // Selected, whereas Caliburn.Micro singularizes the name (Categories to
                    // Category) and also tries the Active and Current prefixes.
                    var selected = element is Selector && name.EndsWith("s")
                        ? modelType.GetProperty("Selected" + name.Substring(0, name.Length - 1), BindingFlags.Public | BindingFlags.Instance)
                        : null;
                    if (selected != null)
                        SetBinding(element, Selector.SelectedItemProperty, selected);
                }
                else if (element is ContentControl)
                    SetBinding(element, ContentControl.ContentProperty, property, UpdateSourceTrigger.Default, BindingMode.OneWay);
            }
        }

        /// <summary>Binds Title to the view model's DisplayName when the window sets no title itself.</summary>
        internal static void BindTitle(object model, Window window)
        {
            if (model is Screen && window.ReadLocalValue(Window.TitleProperty) == DependencyProperty.UnsetValue)
            {
                window.SetBinding(Window.TitleProperty, new Binding("DisplayName") { Source = model, Mode = BindingMode.OneWay });
            }
        }

        private static void SetBinding(FrameworkElement element, DependencyProperty target, PropertyInfo property,
            UpdateSourceTrigger trigger = UpdateSourceTrigger.Default, BindingMode? mode = null)
        {
            if (BindingOperations.IsDataBound(element, target))
            {
                return;
            }
            var setter = property.GetSetMethod();
            var binding = new Binding(property.Name)
            {
                Mode = mode ?? (setter != null ? BindingMode.TwoWay : BindingMode.OneWay),
                UpdateSourceTrigger = trigger
            };
            element.SetBinding(target, binding);
        }

        private static IEnumerable<FrameworkElement> NamedElements(DependencyObject root)
        {
            var pending = new Stack<DependencyObject>();
            pending.Push(root);
            while (pending.Count > 0)
            {
                var current = pending.Pop();
                var element = current as FrameworkElement;
                if (element != null && current != root && !string.IsNullOrEmpty(element.Name))
                {
                    yield return element;
                }
                foreach (var child in LogicalTreeHelper.GetChildren(current).OfType<DependencyObject>())
                {
                    pending.Push(child);
                }
            }
        }
    }
}
