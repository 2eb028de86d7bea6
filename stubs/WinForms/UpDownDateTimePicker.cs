// Stands in for the up-down buttons of the .NET Framework DateTimePicker, which stop repeating once a
// ValueChanged handler has opened a dialog (the dialog takes the mouse). Mono's picker goes on
// repeating after the dialog closes, as its button never sees the mouse go up: the main window's
// task time then changed and asked again after every answer. On Mono this picker releases its
// buttons after each ValueChanged. Elsewhere it is a plain DateTimePicker.
using System.Linq;
using System.Reflection;

namespace System.Windows.Forms
{
    public class UpDownDateTimePicker : DateTimePicker
    {
        private static readonly FieldInfo[] monoPressed = Type.GetType("Mono.Runtime") == null ? new FieldInfo[0]
            : new[] { "is_up_pressed", "is_down_pressed" }.Select(f => typeof(DateTimePicker).GetField(f, BindingFlags.NonPublic | BindingFlags.Instance)).ToArray();

        protected override void OnValueChanged(EventArgs eventargs)
        {
            base.OnValueChanged(eventargs);
            foreach (FieldInfo pressed in monoPressed)
                pressed.SetValue(this, false);
        }
    }
}
