/*
 * A StringWriter whose Encoding reports UTF-8 rather than StringWriter's default UTF-16.
 */
using System.Text;

namespace CustomControls
{
    public class Utf8StringWriter : System.IO.StringWriter
    {
        public override Encoding Encoding
        {
            get
            {
                return Encoding.UTF8;
            }
        }
    }
}
