using System.Windows.Forms;

namespace ralroRel
{
}
