using System.Windows.Forms;

namespace TormeLix
{
	public class NewConfigForm : Form
	{
	}
}
