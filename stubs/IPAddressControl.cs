// Stand-in for the third-party IP address entry control: a text box holding a dotted address.
using System;
using System.Linq;
using System.Windows.Forms;

namespace IPAddressControlLib
{
    public class IPAddressControl : TextBox
    {
        public bool AllowInternalTab { get; set; }

        public bool AutoHeight { get; set; }

        /// <summary>
        /// The address as four dotted numbers; a missing or unreadable part counts as 0.
        /// </summary>
        public override string Text
        {
            get { return String.Join(".", GetAddressBytes()); }
            set { base.Text = value; }
        }

        public void SetAddressBytes(byte[] _bytes)
        {
            base.Text = String.Join(".", _bytes);
        }

        public byte[] GetAddressBytes()
        {
            string[] parts = (base.Text ?? "").Split('.');
            byte part;

            return Enumerable.Range(0, 4)
                .Select(i => (i < parts.Length && byte.TryParse(parts[i].Trim(), out part)) ? part : (byte)0)
                .ToArray();
        }
    }
}
