// Stand-in for the diagnostic terminal program that the Diagnostic button starts beside the
// program: an empty terminal window that closes when asked.
using System.Drawing;
using System.Windows.Forms;

static class TerminalStandIn
{
    static void Main()
    {
        Form window = new Form();
        window.Text = "Diagnostic Terminal (stand-in)";
        window.ClientSize = new Size(480, 300);
        TextBox screen = new TextBox();
        screen.Multiline = true;
        screen.Dock = DockStyle.Fill;
        window.Controls.Add(screen);
        Application.Run(window);
    }
}
