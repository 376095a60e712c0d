using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Answers the dialogs that a job opens, as a user would: a timer on the test's thread keeps
/// running inside their modal loops and hands each open form to the answer until it says done.
/// </summary>
static class Dialogs
{
    public static List<string> Seen = new List<string>();

    public static void Run(Action job, Func<Form, bool> answer)
    {
        HashSet<Form> done = new HashSet<Form>();
        Timer timer = new Timer { Interval = 50 };
        timer.Tick += (sender, e) =>
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!done.Contains(form) && form.Visible && answer(form))
                {
                    done.Add(form);
                }
            }
        };
        timer.Start();
        try
        {
            job();
        }
        finally
        {
            timer.Stop();
        }
    }

    /// <summary>
    /// Begins a reading or writing dialog and closes it when it is done; answers No to the
    /// question about unsaved changes. Any other message is kept in Seen and dismissed.
    /// </summary>
    public static bool Serial(Form form)
    {
        Button begin = Button(form, "Begin"), close = Button(form, "Close");
        if (begin != null && begin.Enabled)
        {
            Click(begin);
            return false;
        }
        if (close != null)
        {
            if (close.Enabled)
            {
                Click(close);
                return true;
            }
            return false;
        }
        if (form.Text == "Unsaved Changes")
        {
            Click(Button(form, "No"));
            return true;
        }
        return Message(form, "OK");
    }

    public static Button Button(Control parent, string text)
    {
        foreach (Control control in parent.Controls)
        {
            if (control is Button && control.Text.Replace("&", "") == text)
            {
                return (Button)control;
            }
            Button inner = Button(control, text);
            if (inner != null)
            {
                return inner;
            }
        }
        return null;
    }

    /// <summary>
    /// Answers a file dialog with a path, as typed in its file name box; any message is kept in
    /// Seen and dismissed.
    /// </summary>
    public static bool File(Form form, string path)
    {
        ComboBox name = form.Controls.OfType<ComboBox>().FirstOrDefault(box => box.DropDownStyle == ComboBoxStyle.DropDown);
        if (name == null)
        {
            return Message(form, "OK");
        }
        name.Text = path;
        Click(Button(form, "Save") ?? Button(form, "Open"));
        return true;
    }

    /// <summary>
    /// Answers a message box with the button given, keeping its title and text in Seen.
    /// </summary>
    public static bool Message(Form form, string answer)
    {
        // Mono's message box paints its text and keeps it in a field.
        FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
        Button button = Button(form, answer);
        if (text == null || button == null)
        {
            return false;
        }
        Seen.Add(form.Text + ": " + text.GetValue(form));
        Click(button);
        return true;
    }

    /// <summary>
    /// Clicks once the timer's tick is over, so that a dialog the click opens gets its own
    /// answers.
    /// </summary>
    public static void Click(Button button)
    {
        button.BeginInvoke(new Action(button.PerformClick));
    }

    public static T Get<T>(object owner, string field)
    {
        return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
    }

    /// <summary>
    /// Calls a form's or page's own handler, as the control wired to it does on a click.
    /// </summary>
    public static void Call(object owner, string method, params object[] arguments)
    {
        owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(owner, arguments);
    }

    /// <summary>
    /// Presses a button of a page or group through the handler wired to it, answering what opens.
    /// </summary>
    public static void Press(Control owner, string handler, string button, Func<Form, bool> answer)
    {
        Run(() => Call(owner, handler, Button(owner, button), EventArgs.Empty), answer);
    }

    /// <summary>
    /// Keeps the message loop going until the condition holds, for at most a minute.
    /// </summary>
    public static void WaitFor(Func<bool> condition)
    {
        DateTime end = DateTime.Now.AddMinutes(1);
        while (!condition() && DateTime.Now < end)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(20);
        }
    }
}
