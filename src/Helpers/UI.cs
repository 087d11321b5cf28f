/*
 * Binds a dependency property of a WPF element, from code, to a named property on any source
 * object.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using Lorvalor.Client.Common.Attributes;
using Lorvalor.Client.Common.Attributes.Enums;

namespace Lorvalor.Client.Common.Shared.Helpers {
    [ImmutableObject(true)]
    public static class Ui {
        [ThreadSafety(SafetyKind.OnlyMainThread)]
        public static void CreateBinding(object sourceObj, string sourceProperty, FrameworkElement destination, DependencyProperty dependencyProperty, BindingMode mode = BindingMode.Default) {
            Binding bind = new Binding(sourceProperty);
            bind.Source = sourceObj;
            // BindingMode.Default lets the target property's metadata choose the direction, for
            // example two-way for TextBox.Text.
            bind.Mode = mode;
            destination.SetBinding(dependencyProperty, bind);
        }
    }
}
