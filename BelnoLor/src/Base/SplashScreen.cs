using System.Windows.Forms;

namespace BelnoLor.Base
{
    public partial class SplashScreen : Form
    {
        
    }
}
