// Stand-in for UnityEngine.Networking.UnityWebRequest: only the URL escaping that the project uses (there is no network here).
using System.Text;

namespace UnityEngine.Networking
{
    public partial class UnityWebRequest
    {
        const string Forbidden = "@&;:<>=?\"'/\\!#%+$,{}|^[]`";

        /// <summary>Escapes a string for a URL as Unity does: UTF-8 bytes outside printable ASCII and the reserved characters become %XX, a space becomes '+'.</summary>
        public static string EscapeURL(string s) => EscapeURL(s, Encoding.UTF8);
        public static string EscapeURL(string s, Encoding e)
        {
            if (s == null) return null;
            if (s == "") return "";
            var sb = new StringBuilder();
            foreach (byte b in e.GetBytes(s))
            {
                if (b == ' ') sb.Append('+');
                else if (b < 32 || b > 126 || Forbidden.IndexOf((char)b) >= 0) sb.Append('%').Append(b.ToString("x2"));
                else sb.Append((char)b);
            }
            return sb.ToString();
        }
    }
}
